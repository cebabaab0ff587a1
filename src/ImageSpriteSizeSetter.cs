using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sizes this Image to its sprite's shape, as large as fits in maxSize.
/// </summary>
public class ImageSpriteSizeSetter : MonoBehaviour
{
    public Vector2 maxSize = new Vector2(200, 200);

    public void CaculateSize()
    {
        Rect rect = GetComponent<Image>().sprite.rect;
        float scale = Math.Min(maxSize.x / rect.width, maxSize.y / rect.height);
        GetComponent<RectTransform>().sizeDelta = new Vector2(rect.width * scale, rect.height * scale);
    }
}
