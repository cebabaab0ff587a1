using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the Text on this object from the number it shows to a new number over changeTime
/// (unscaled, so it also runs while the game is paused).
/// </summary>
public class TextChangeAnimation : MonoBehaviour
{
    public float changeTime = 0.5f;

    Text text;
    int from;
    int to;
    float timer = -1;
    Action callback;

    public void ChangeNum(int number, Action onChanged)
    {
        text = GetComponent<Text>();
        from = int.Parse(text.text);
        to = number;
        callback = onChanged;
        timer = 0;
    }

    void Update()
    {
        if (timer < 0) return;
        timer += Time.unscaledDeltaTime;
        text.text = ((int)Mathf.Lerp(from, to, timer / changeTime)).ToString();
        if (timer >= changeTime)
        {
            timer = -1;
            if (callback != null) callback();
        }
    }
}
