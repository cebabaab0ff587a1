using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The counter of a pickup place. items holds one item prefab per job type, indexed by the
/// numeric value of typeId.
/// </summary>
public class ItemsLoader : MonoBehaviour
{
    public List<Item> items = new List<Item>();

    public Item getMissionItem(typeId type)
    {
        return items[(int)type];
    }
}
