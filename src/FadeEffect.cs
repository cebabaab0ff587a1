using UnityEngine;

/// <summary>
/// A screen fade: alpha goes 0 to 1 over duration, the receiver's method is called by name when the
/// screen is dark, alpha holds for hold seconds, then goes back to 0 over duration. Unscaled time;
/// kept across scene loads, as the method may load a scene.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public float alpha;
    public float duration;
    public float hold;
    public GameObject receiver;
    public string method;

    float time;
    bool called;

    public static void DoFade(float duration, GameObject receiver, string method, float hold = 0)
    {
        GameObject root = new GameObject();
        root.name = "FadeEffect";
        DontDestroyOnLoad(root);
        FadeEffect fade = root.AddComponent<FadeEffect>();
        fade.duration = duration;
        fade.receiver = receiver;
        fade.method = method;
        fade.hold = hold;
    }

    void Update()
    {
        time += Time.unscaledDeltaTime;
        float t = time < duration + hold ? time : 2 * duration + hold - time;
        alpha = Mathf.Clamp01(t / duration);
        if (!called && time >= duration)
        {
            called = true;
            alpha = 1;
            receiver.SendMessage(method);
        }
        if (time >= 2 * duration + hold)
        {
            Destroy(gameObject);
        }
    }
}
