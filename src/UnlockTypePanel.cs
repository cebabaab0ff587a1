using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// Shared helpers of the shop panels: icons, prices, unlock types and showing or hiding objects.
/// </summary>
public static class UnlockTypePanel
{
    /// <summary>The icon is a Resources path held in the data (e.g. "Icon/Car1").</summary>
    public static Sprite GetIcon(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    public static bool GiftUnlockAvailable(GDEUnlockTypeData unlockType)
    {
        return unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString();
    }

    /// <summary>The data holds prices as "$n.nn"; shown as dollars with two decimals ("$1.9" gives "$1.90").</summary>
    public static string GetUsdPrice(string usd)
    {
        return "$" + float.Parse(usd.Replace("$", string.Empty), CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture);
    }

    public static void ToggleOjectActive(GameObject item, bool active)
    {
        if (item != null && item.activeSelf != active)
        {
            item.SetActive(active);
        }
    }

    public static void ToggleOjectActive(List<GameObject> items, bool active)
    {
        for (int i = 0; i < items.Count; i++)
        {
            ToggleOjectActive(items[i], active);
        }
    }

    public static void ToggleOjectActive<T>(T item, bool active) where T : Component
    {
        if (item != null)
        {
            ToggleOjectActive(item.gameObject, active);
        }
    }

    /// <summary>
    /// Sorts a panel's items into the lists to show (matched true) or hide; an item that any matching
    /// panel shows is not hidden by another.
    /// </summary>
    public static void AddList(ref List<GameObject> show, ref List<GameObject> hide, List<GameObject> items, bool matched)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (matched)
            {
                hide.Remove(items[i]);
                show.Add(items[i]);
            }
            else if (!show.Contains(items[i]) && !hide.Contains(items[i]))
            {
                hide.Add(items[i]);
            }
        }
    }
}
