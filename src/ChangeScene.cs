using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene change without the loading screen. lastSceneName is the scene left last (Loading sets it too).
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public static string lastSceneName;

    public string sceneName;

    public float fadeTime = 0.5f;

    /// <summary>mode 2 fades the screen out and loads the scene while it is dark; any other mode loads at once.</summary>
    public static void StartChange(string scene, int mode)
    {
        lastSceneName = SceneManager.GetActiveScene().name;
        if (mode == 2)
        {
            GameObject root = new GameObject();
            root.name = "ChangeScene";
            ChangeScene change = root.AddComponent<ChangeScene>();
            change.sceneName = scene;
            FadeEffect.DoFade(change.fadeTime, root, "Change");
        }
        else
        {
            SceneManager.LoadScene(scene);
        }
    }

    void Change()
    {
        SceneManager.LoadScene(sceneName);
    }
}
