/*
 * The player's record (schema "UserData"), reached through Main.GetUserData, which takes the first
 * key of that schema and keeps the object; Main's nowCoins reads and writes money here, so each
 * pay or earn is stored at once.
 */
namespace GameDataEditor
{
    /// <summary>
    /// The player's record (schema "UserData", one record).
    /// </summary>
    public class GDEUserDataData : GDEDataBase, IGDEPropertyMoney, IGDEPropertyNowlevel, IGDEPropertyUnlockStarsNumber,
        IGDEPropertyGameOil, IGDEPropertyMaxOil
    {
        /// <summary>
        /// PayMoeny and EarnMoney change this by the coin amount; CheckEnoughtMoney compares it
        /// with a price.
        /// </summary>
        public int money
        {
            get { return GDEDataManager.GetInt(Key, "money"); }
            set { GDEDataManager.SetInt(Key, "money", value); }
        }

        public int nowlevel
        {
            get { return GDEDataManager.GetInt(Key, "nowlevel"); }
            set { GDEDataManager.SetInt(Key, "nowlevel", value); }
        }

        public int unlockStarsNumber
        {
            get { return GDEDataManager.GetInt(Key, "unlockStarsNumber"); }
            set { GDEDataManager.SetInt(Key, "unlockStarsNumber", value); }
        }

        public float gameOil
        {
            get { return GDEDataManager.GetFloat(Key, "gameOil"); }
            set { GDEDataManager.SetFloat(Key, "gameOil", value); }
        }

        public float MaxOil
        {
            get { return GDEDataManager.GetFloat(Key, "MaxOil"); }
            set { GDEDataManager.SetFloat(Key, "MaxOil", value); }
        }
    }
}
