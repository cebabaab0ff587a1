namespace GameDataEditor
{
    /// <summary>
    /// A level, Key "Level1", "Level2", ...
    /// </summary>
    public class GDELevelDataData : GDEDataBase, IGDEPropertyNowStars, IGDEPropertyIsunlock
    {
        public int nowStars
        {
            get { return GDEDataManager.GetInt(Key, "nowStars"); }
            set { GDEDataManager.SetInt(Key, "nowStars", value); }
        }

        public bool isunlock
        {
            get { return GDEDataManager.GetBool(Key, "isunlock"); }
            set { GDEDataManager.SetBool(Key, "isunlock", value); }
        }
    }
}
