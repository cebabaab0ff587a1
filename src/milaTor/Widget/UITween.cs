using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// Scales a UI element in (Show) or out (Hide) over duration seconds of unscaled time, so it also
    /// plays while the game is paused. ShowTween/HideTween drive every active UITween of a tweenName.
    /// </summary>
    public class UITween : MonoBehaviour
    {
        public string tweenName;
        public float duration = 0.3f;

        float value = 1;
        float target = 1;
        bool disableWhenHidden;

        public static void ShowTween(string name)
        {
            foreach (UITween tween in FindObjectsOfType<UITween>())
            {
                if (tween.tweenName == name) tween.Show();
            }
        }

        /// <summary>disable: the objects are also deactivated once hidden.</summary>
        public static void HideTween(string name, bool disable = false)
        {
            foreach (UITween tween in FindObjectsOfType<UITween>())
            {
                if (tween.tweenName == name) tween.Hide(disable);
            }
        }

        /// <summary>Plays the show tween from nothing.</summary>
        public void Show()
        {
            SetShow();
            target = 1;
        }

        /// <summary>Puts the element in the state a show starts from: hidden, at scale zero.</summary>
        public void SetShow()
        {
            value = 0;
            target = 0;
            disableWhenHidden = false;
            transform.localScale = Vector3.zero;
        }

        public void Hide(bool disable)
        {
            target = 0;
            disableWhenHidden = disable;
        }

        void Update()
        {
            if (value == target) return;
            float step = Time.unscaledDeltaTime / duration;
            value = target > value ? Mathf.Min(target, value + step) : Mathf.Max(target, value - step);
            transform.localScale = Vector3.one * value;
            if (value == 0 && disableWhenHidden) gameObject.SetActive(false);
        }
    }
}
