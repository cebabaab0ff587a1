/*
 * A record of schema "UnLockItem", read and written by Key on every access. Main decides whether
 * an offer can still be bought from goodCount, itemType and the cars, scenes and items that point
 * at it, and FirstPurchaseFill builds the first-purchase panel from purchaseId and
 * firstPurchaseUnlock.
 */
namespace GameDataEditor
{
    /// <summary>
    /// What unlocks a thing, or a shop offer: its price (usd "$n.nn" or coin), its billing product,
    /// its discounted twin (firstPurchaseUnlock) and how many are left to sell (goodCount, -1 = no limit).
    /// </summary>
    public class GDEUnLockItemData : GDEDataBase, IGDEPropertyUsd, IGDEPropertyFirstPurchaseUnlock, IGDEPropertyFirstPurchaseIcon,
        IGDEPropertyItemType, IGDEPropertyCoin, IGDEPropertyInfo, IGDEPropertyGoodCount, IGDEPropertyPurchaseId, IGDEPropertyUnlockType
    {
        public string usd
        {
            get { return GDEDataManager.GetString(Key, "usd"); }
            set { GDEDataManager.SetString(Key, "usd", value); }
        }

        /// <summary>
        /// FirstPurchaseFill skips any record whose key another record names here, so a discounted
        /// twin gets no panel item of its own.
        /// </summary>
        public string firstPurchaseUnlock
        {
            get { return GDEDataManager.GetString(Key, "firstPurchaseUnlock"); }
            set { GDEDataManager.SetString(Key, "firstPurchaseUnlock", value); }
        }

        public string firstPurchaseIcon
        {
            get { return GDEDataManager.GetString(Key, "firstPurchaseIcon"); }
            set { GDEDataManager.SetString(Key, "firstPurchaseIcon", value); }
        }

        public GDEItemTypeData itemType
        {
            get { return GetRef<GDEItemTypeData>("itemType"); }
            set { SetRef("itemType", value); }
        }

        public int coin
        {
            get { return GDEDataManager.GetInt(Key, "coin"); }
            set { GDEDataManager.SetInt(Key, "coin", value); }
        }

        public string info
        {
            get { return GDEDataManager.GetString(Key, "info"); }
            set { GDEDataManager.SetString(Key, "info", value); }
        }

        /// <summary>
        /// SellUnlockItems lowers this only while it is above 0, so -1 never changes; 1 becomes 0
        /// after one sale, and then CheckUnlockItemsAvailable returns false.
        /// </summary>
        public int goodCount
        {
            get { return GDEDataManager.GetInt(Key, "goodCount"); }
            set { GDEDataManager.SetInt(Key, "goodCount", value); }
        }

        /// <summary>
        /// A non-empty value marks a real-money offer for FirstPurchaseFill.
        /// </summary>
        public string purchaseId
        {
            get { return GDEDataManager.GetString(Key, "purchaseId"); }
            set { GDEDataManager.SetString(Key, "purchaseId", value); }
        }

        public GDEUnlockTypeData unlockType
        {
            get { return GetRef<GDEUnlockTypeData>("unlockType"); }
            set { SetRef("unlockType", value); }
        }
    }
}
