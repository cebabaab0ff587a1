using UnityEngine;
using UnityEngine.Events;

namespace milaTor.Widget
{
    /// <summary>
    /// A panel that WidgetManager opens. Hide (its close button) hides it and raises OnHide once for
    /// the listeners added since it was opened.
    /// </summary>
    public class BaseWidget : MonoBehaviour
    {
        public UnityEvent OnHide = new UnityEvent();

        public void Hide()
        {
            gameObject.SetActive(false);
            OnHide.Invoke();
            OnHide.RemoveAllListeners();
        }
    }
}
