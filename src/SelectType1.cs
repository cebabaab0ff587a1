using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items in pages of pageSize under this object; only the page nowPage is shown.
/// </summary>
public class SelectType1 : MonoBehaviour
{
    public int pageSize = 10;
    public List<GameObject> pages = new List<GameObject>();

    int page;

    public int nowPage
    {
        get { return page; }
        set
        {
            page = Mathf.Clamp(value, 0, pages.Count - 1);
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i].SetActive(i == page);
            }
        }
    }

    public bool IsPrePageActionAble
    {
        get { return nowPage > 0; }
    }

    public bool IsNextPageActionAble
    {
        get { return nowPage < pages.Count - 1; }
    }

    public void PageStep(int step)
    {
        nowPage += step;
    }

    /// <summary>Puts the item on the last page, opening a new page when that one is full.</summary>
    public void AddItem(GameObject item)
    {
        if (pages.Count == 0 || pages[pages.Count - 1].transform.childCount >= pageSize)
        {
            GameObject newPage = new GameObject();
            newPage.name = "Page" + pages.Count;
            newPage.transform.SetParent(transform, false);
            pages.Add(newPage);
        }
        item.transform.SetParent(pages[pages.Count - 1].transform, false);
        nowPage = page;
    }
}
