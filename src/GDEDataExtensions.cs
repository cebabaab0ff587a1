using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameDataEditor;

/// <summary>
/// Typed access to the GDE records. A data class GDE&lt;Schema&gt;Data reads the records of that schema.
/// </summary>
public static class GDEDataExtensions
{
    static string Schema<T>()
    {
        string name = typeof(T).Name;
        return name.Substring(3, name.Length - 7);
    }

    /// <summary>Keys of T's schema, ordered by their trailing number ("Level2" before "Level10").</summary>
    public static List<string> GetKeysList<T>() where T : GDEDataBase, new()
    {
        return GDEDataManager.GetKeys(Schema<T>()).OrderBy(key =>
        {
            int number;
            int.TryParse(Regex.Match(key, @"\d+$").Value, out number);
            return number;
        }).ToList();
    }

    public static List<T> GetDataList<T>() where T : GDEDataBase, new()
    {
        return GetKeysList<T>().Select(key => new T { Key = key }).ToList();
    }

    /// <summary>The record of that key, or null when there is none of T's schema.</summary>
    public static T TryGetCustom<T>(string key) where T : GDEDataBase, new()
    {
        T data;
        key.TryGetCustom(out data);
        return data;
    }

    public static bool TryGetCustom<T>(this string key, out T data) where T : GDEDataBase, new()
    {
        data = GDEDataManager.GetSchema(key) == Schema<T>() ? new T { Key = key } : null;
        return data != null;
    }

    public static bool ExistKey(string key)
    {
        return GDEDataManager.Exists(key);
    }

    public static bool IsNullOrEmpty(this GDEDataBase data)
    {
        return data == null || !GDEDataManager.Exists(data.Key);
    }
}
