/*
 * One name/value string pair of a prefab's extra data.
 */
using System;

[Serializable]
public class EasyPrefabsStringData
{
    public string Name;
    public string value;
}
