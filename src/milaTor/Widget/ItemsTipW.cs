using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace milaTor.Widget
{
    /// <summary>
    /// Shows the icons of the items just bought, one Image each; unused Images are hidden.
    /// </summary>
    public class ItemsTipW : BaseWidget
    {
        public List<Image> icons = new List<Image>();

        public void SetIcons(Sprite[] sprites)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                icons[i].gameObject.SetActive(i < sprites.Length);
                if (i < sprites.Length) icons[i].sprite = sprites[i];
            }
        }
    }
}
