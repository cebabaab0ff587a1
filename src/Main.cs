using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// The player's account: the user record, money, unlocks and level data. Created on demand and kept
/// across scenes.
/// </summary>
public class Main : MonoBehaviour
{
    static Main sington;

    public bool isFirstGuide;

    public static Main Sington()
    {
        if (sington == null)
        {
            GameObject root = new GameObject();
            root.name = "MainSington";
            DontDestroyOnLoad(root);
            sington = root.AddComponent<Main>();
        }
        return sington;
    }

    GDEUserDataData userData;

    /// <summary>The one record of schema "UserData"; it reads and writes through the GDE runtime.</summary>
    public GDEUserDataData GetUserData()
    {
        if (userData == null) userData = GDEDataExtensions.GetDataList<GDEUserDataData>()[0];
        return userData;
    }

    public int nowCoins
    {
        get { return GetUserData().money; }
        set { GetUserData().money = value; }
    }

    public static bool CheckEnoughtMoney(int coin)
    {
        return Sington().nowCoins >= coin;
    }

    public static void PayMoeny(int coin, bool playSound)
    {
        Sington().nowCoins -= coin;
        if (playSound) MasterAudio.PlaySound("Buy");
    }

    public static void EarnMoney(int coin, bool playSound)
    {
        Sington().nowCoins += coin;
        if (playSound) MasterAudio.PlaySound("Buy");
    }

    /// <summary>
    /// An offer can be bought while units are left (goodCount, -1 = no limit) and nothing it unlocks
    /// is owned yet (removed ads count as owned); cash packs unlock nothing, so they stay available.
    /// </summary>
    public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item)
    {
        return item.goodCount != 0
            && !(item.itemType.Key == GDEItemTypeDataKeys.RemoveAd.ToString() && PlayerPrefs.GetInt(PurchaseRemoveAdButton.NoInterstitialAdKey) == 1)
            && !Owned(GDEDataExtensions.GetDataList<GDECarData>(), item)
            && !Owned(GDEDataExtensions.GetDataList<GDESceneDataData>(), item)
            && !Owned(GDEDataExtensions.GetDataList<GDEItemData>(), item);
    }

    static bool Owned<T>(List<T> list, GDEUnLockItemData item) where T : IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        return list.Exists(data => data.isunlock && data.unLockItem.Key == item.Key);
    }

    /// <summary>Unlocks the thing for good and counts one unit of its unlock item as sold.</summary>
    public static void SellUnlockItems<T>(T data) where T : IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        data.isunlock = true;
        GDEUnLockItemData item = data.unLockItem;
        if (item.goodCount > 0) item.goodCount -= 1;
    }

    public string GetLevelDataKey(int level)
    {
        return "Level" + level;
    }

    public GDELevelDataData GetNowLevelData(int level)
    {
        return GDEDataExtensions.TryGetCustom<GDELevelDataData>(GetLevelDataKey(level));
    }
}
