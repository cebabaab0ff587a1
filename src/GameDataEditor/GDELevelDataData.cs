namespace GameDataEditor
{
    /// <summary>
    /// A level, Key "Level1", "Level2", ...
    /// </summary>
    public class GDELevelDataData : GDEDataBase, IGDEPropertyNowStars, IGDEPropertyIsunlock, IGDEPropertyTime, IGDEPropertyG1st,
        IGDEPropertyG2st, IGDEPropertyG3st, IGDEPropertyBest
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

        // The level rule's data, in seconds: the time limit, the most time used that still earns 1, 2 and 3 stars, and the
        // best time used (0 = not finished yet).
        public float Time
        {
            get { return GDEDataManager.GetFloat(Key, "Time"); }
            set { GDEDataManager.SetFloat(Key, "Time", value); }
        }

        public float g1st
        {
            get { return GDEDataManager.GetFloat(Key, "g1st"); }
            set { GDEDataManager.SetFloat(Key, "g1st", value); }
        }

        public float g2st
        {
            get { return GDEDataManager.GetFloat(Key, "g2st"); }
            set { GDEDataManager.SetFloat(Key, "g2st", value); }
        }

        public float g3st
        {
            get { return GDEDataManager.GetFloat(Key, "g3st"); }
            set { GDEDataManager.SetFloat(Key, "g3st", value); }
        }

        public float best
        {
            get { return GDEDataManager.GetFloat(Key, "best"); }
            set { GDEDataManager.SetFloat(Key, "best", value); }
        }
    }
}
