/*
 * Requires a readable and writable Unity Color property named paintcolor.
 */
using UnityEngine;

namespace GameDataEditor
{
    public interface IGDEPropertyPaintcolor
    {
        Color paintcolor { get; set; }
    }
}
