using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag on the bike. bagPrefabs is indexed by the numeric value of typeId.
/// </summary>
public class BagLoader : MonoBehaviour
{
    public List<GameObject> bagPrefabs = new List<GameObject>();
    public GameObject bag;

    public void loadBag(typeId type)
    {
        destroyBag();
        bag = Instantiate(bagPrefabs[(int)type]);
        bag.transform.parent = transform;
        bag.transform.localPosition = Vector3.zero;
        bag.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    public void destroyBag()
    {
        if (bag != null)
        {
            Destroy(bag);
            bag = null;
        }
    }
}
