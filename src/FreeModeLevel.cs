/*
 * Spawns either a parked car or a random item as a child of this node, switching between the two
 * kinds each time the node has emptied. Once the mission starts, a coroutine checks every three to
 * five minutes; when no children remain it destroys hadUnlockItem and instantiates the next kind,
 * flipping isParkPoint. isParkPoint is also passed to RegisterValue alongside the base class's
 * extra data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeModeLevel : MissionNode
{
    public List<GameObject> parkItems;
    public GameObject parkCar;

    public GameObject hadUnlockItem;

    public bool isParkPoint = true;

    void Start()
    {

    }

    void Update()
    {

    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(isParkPoint, "isParkPoint");
    }

    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        StartCoroutine(showParkItem());
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }

    IEnumerator showParkItem()
    {
        while (true)
        {
            // Spawns only after the previous car or item has gone, so spawned children never pile
            // up.
            if (transform.childCount == 0)
            {
                Destroy(hadUnlockItem);
                // isParkPoint true means the next spawn is a car: true spawns a car and sets
                // false, so the next empty check spawns an item.
                if (isParkPoint == false)
                {
                    setRandomParkItems();
                    isParkPoint = true;
                }
                else
                {
                    setCarParking();
                    isParkPoint = false;
                }
            }
            // The int overload excludes the upper bound, so each wait is a whole number of seconds
            // from 180 to 299.
            yield return new WaitForSeconds(Random.Range(180, 300));
        }
    }

    public void setRandomParkItems()
    {
        // Uniform pick; parkItems must hold at least one prefab, since index 0 of an empty list
        // throws.
        int itemsIndex = Random.Range(0, parkItems.Count);
        GameObject nowItem = Instantiate(parkItems[itemsIndex]);
        // Parenting before zeroing the local position and rotation puts the spawn exactly on this
        // node and makes it count in childCount.
        nowItem.transform.parent = gameObject.transform;
        nowItem.transform.localPosition = Vector3.zero;
        nowItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    public void setCarParking()
    {
        GameObject nowCar = Instantiate(parkCar);
        nowCar.transform.parent = gameObject.transform;
        nowCar.transform.localPosition = Vector3.zero;
        nowCar.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // The 3x1x1 cube is raised half a unit so its base sits on the node's position.
        Gizmos.DrawCube(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3(3, 1, 1));
    }
}
