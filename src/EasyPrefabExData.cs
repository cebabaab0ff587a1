using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Extra data a prefab carries as name/value strings. GetExData registers the values; SetExData
/// writes them back into the fields of those names.
/// </summary>
public class EasyPrefabExData : MonoBehaviour
{
    public List<EasyPrefabsStringData> exData = new List<EasyPrefabsStringData>();

    public virtual void GetExData()
    {
        exData.Clear();
    }

    /// <summary>
    /// Restores numbers, bools and strings into the public field of each entry's name. Enum fields
    /// are left to the subclass, which parses them itself.
    /// </summary>
    public virtual void SetExData(List<EasyPrefabsStringData> list)
    {
        foreach (EasyPrefabsStringData data in list)
        {
            FieldInfo field = GetType().GetField(data.Name);
            if (field != null && !field.FieldType.IsEnum)
            {
                field.SetValue(this, Convert.ChangeType(data.value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }
    }

    public void RegisterValue<T>(T value, string name)
    {
        exData.Add(new EasyPrefabsStringData { Name = name, value = Convert.ToString(value, CultureInfo.InvariantCulture) });
    }
}
