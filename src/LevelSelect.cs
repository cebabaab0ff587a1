/*
 * Builds one level icon per key in the game data. Each icon gets its number, star count and lock
 * state. The page then opens on the page that holds the user's current level.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {
    public LevelListMaker maker;

    public SelectType1 pageSelect;

    public List<GameObject> levelList;
    
	// Use this for initialization
	void Start () {
	    
        List<string> levelString = GDEDataExtensions.GetKeysList<GDELevelDataData>();
        levelList = maker.MakeList(levelString.Count);

        for (int i = 0; i < levelList.Count; i++)
        {
            GDELevelDataData currntLevel;
            // levelList comes from MakeList with the key count, and each key's data is read by
            // index i.
            levelString[i].TryGetCustom(out currntLevel);
            // The level number is the key with its first five characters dropped; a five-character
            // prefix followed by 12 gives level 12. int.Parse throws if the rest is not a number.
            levelList[i].GetComponent<LevelIcon>().level = int.Parse(currntLevel.Key.Remove(0, 5));
            levelList[i].GetComponent<LevelIcon>().starCount = currntLevel.nowStars;

            if (!currntLevel.isunlock)
            {
                levelList[i].GetComponent<LevelIcon>().SetLock();
            }
            else
            {
                levelList[i].GetComponent<LevelIcon>().SetUnLock();
            }
        }

        // Integer division gives a zero-based page: with nowlevel 13 and pageSize 6, (13 - 1) / 6
        // = 2; with levels 1 to 6 the result is 0.
        pageSelect.nowPage =  (Main.Sington().GetUserData().nowlevel-1)/pageSelect.pageSize;
	}
 
    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
