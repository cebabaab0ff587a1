using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// Opens the widget panels: the prefab Resources/&lt;WidgetName&gt; is made once per scene under
    /// FinalPosition.GetFWindow() and shown again on the next Push.
    /// </summary>
    public class WidgetManager : wSingleton<WidgetManager>
    {
        Dictionary<WidgetName, BaseWidget> widgets = new Dictionary<WidgetName, BaseWidget>();

        /// <summary>
        /// show: activate it now (false: it is made hidden). overOthers: keep the open widgets under
        /// it (a tip over the shop); false hides them first. The last two flags are false at every
        /// caller and change nothing here.
        /// </summary>
        public void Push(WidgetName name, bool show, bool overOthers, bool flag3, bool flag4)
        {
            if (!overOthers)
            {
                foreach (KeyValuePair<WidgetName, BaseWidget> open in new List<KeyValuePair<WidgetName, BaseWidget>>(widgets))
                {
                    if (open.Key != name && open.Value != null && open.Value.gameObject.activeSelf) open.Value.Hide();
                }
            }

            BaseWidget widget;
            if (!widgets.TryGetValue(name, out widget) || widget == null)
            {
                widget = ((GameObject)Instantiate(Resources.Load(name.ToString()))).GetComponent<BaseWidget>();
                widget.transform.SetParent(FinalPosition.GetFWindow(), false);
                widgets[name] = widget;
            }
            widget.gameObject.SetActive(show);
        }

        /// <summary>The widget made for that name in this scene, or null.</summary>
        public BaseWidget GetWidget(WidgetName name)
        {
            BaseWidget widget;
            widgets.TryGetValue(name, out widget);
            return widget;
        }
    }
}
