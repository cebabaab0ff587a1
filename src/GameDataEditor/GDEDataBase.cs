namespace GameDataEditor
{
    /// <summary>
    /// Common part of the generated data classes: the record's key, and its reference fields, which
    /// hold the key of another record.
    /// </summary>
    public class GDEDataBase
    {
        public string Key;

        protected T GetRef<T>(string field) where T : GDEDataBase, new()
        {
            string key = GDEDataManager.GetString(Key, field);
            return string.IsNullOrEmpty(key) ? null : new T { Key = key };
        }

        protected void SetRef(string field, GDEDataBase value)
        {
            GDEDataManager.SetString(Key, field, value.Key);
        }
    }
}
