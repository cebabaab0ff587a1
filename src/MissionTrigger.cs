/*
 * Offers a mission while the car is near its start. Entering adds the mission to
 * MissionControlCenter and leaving removes it; both steps are skipped in free or level mode.
 */
using UnityEngine;
/// <summary>
/// 所有任务的起始触发器
/// </summary>
public class MissionTrigger : MonoBehaviour
{
    /// <summary>
    /// Mission offered by this trigger. Its type decides which subclass's rotateItem is toggled.
    /// </summary>
    public MissionBaseNode missionNode;
    void Start()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        //当轿车进入触发器时，若不在自由模式和关卡模式，则加载任务
        if (collider.gameObject.name == "CarMainTrigger")
        {
            // Entry and exit use the same mode check, so an add made here is paired with a removal
            // on exit unless the mode changes in between.
            if (!CarParkGameRule.instanse.isInFreeMode && !CarParkGameRule.instanse.isInLevelMode)
            {
                MissionControlCenter.single.addMission(missionNode);
            }

            // For movie, garage and oil, the marker spins while the car is inside, whatever the
            // mode. Other types have no marker toggled here.
            switch (missionNode.type)
            {
                case typeId.movie:
                    (missionNode as WatchAdMission).rotateItem.isRun = true;
                    break;
                case typeId.garage:
                    (missionNode as GoGarageMission).rotateItem.isRun = true;
                    break;
                case typeId.oil:
                    (missionNode as BuyOilMission).rotateItem.isRun = true;
                    break;
            }
        }
    }

    /// <summary>
    /// 当轿车离开触发器时，回收此任务
    /// </summary>
    /// <param name="collider"></param>
    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.name == "CarMainTrigger")
        {
            if (!CarParkGameRule.instanse.isInFreeMode && !CarParkGameRule.instanse.isInLevelMode)
            {
                MissionControlCenter.single.removeMission(missionNode);
            }
            switch (missionNode.type)
            {
                case typeId.movie:
                    (missionNode as WatchAdMission).rotateItem.isRun = false;
                    break;
                case typeId.garage:
                    (missionNode as GoGarageMission).rotateItem.isRun = false;
                    break;
                case typeId.oil:
                    (missionNode as BuyOilMission).rotateItem.isRun = false;
                    break;
            }
        }
    }
}   
