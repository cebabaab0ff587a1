using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the level buttons (Resources "LevelIcon") and puts them into the select screen's pages.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public SelectType1 pageSelect;

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = (GameObject)Instantiate(Resources.Load("LevelIcon"));
            icon.name = "LevelIcon" + (i + 1);
            pageSelect.AddItem(icon);
            list.Add(icon);
        }
        return list;
    }
}
