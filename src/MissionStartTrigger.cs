/*
 * Handles the player reaching a mission's start point. Low-grade missions start here: an accepted
 * mission in progress starts directly, and when nothing is in progress the mission is first
 * accepted through receiveMissionFreashMobile. Non-people low-grade missions also hand the pickup
 * to missionGetThing and pass its car to the target's giveThing. isTrigger and deactivating the
 * object stop a start from repeating. For other grades, the movie, garage and oil types stop the
 * car, switch to the 3D UI camera and show the matching UI after a delay.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 每个任务起始点绑定的脚本
/// </summary>

public class MissionStartTrigger : MonoBehaviour
{

    /// <summary>
    /// Mission whose start this object marks. Its grade and type choose the branch in
    /// OnTriggerEnter.
    /// </summary>
    public MissionBaseNode missionNode;
    /// <summary>
    /// Set once a low-grade mission starts here, so later entries do nothing.
    /// </summary>
    public bool isTrigger;
    // Use this for initialization
    void Start()
    {

    }




    void OnTriggerEnter(Collider collider)
    {
        string objParentName = transform.parent != null ? transform.parent.name : string.Empty;
        // Logs the collider name and time for tracing, with this object as the log context.
        Debug.Log(objParentName + " -> " + objParentName + "--> " + GetType().Name + "--> OnTriggerEnter " + collider.gameObject.name + " --> Time " + Time.time, gameObject);
        CarParkGameRule gameRule = CarParkGameRule.instanse;
        if (missionNode.missionGrade == MissionGrade.low)
        {
            if (missionNode.type != typeId.people)
            {
                // Accepted mission in progress: start it, begin the pickup with the player's
                // transform, and copy the car reference to the target so the delivery side uses
                // the same car.
                if (collider.gameObject.tag == "Player" && missionNode.isReceived && MissionControlCenter.single.doingMisson && !isTrigger)
                {
                    missionNode.startMission();
                    missionNode.missionGetThing.triggetMission(collider.transform, missionNode.type);
                    missionNode.missionTarget.giveThing.userCar = missionNode.missionGetThing.userCar;
                    gameObject.SetActive(false);
                    isTrigger = true;
                    CarParkGameRule.instanse.hideUI();
                }
                // No mission in progress and this one not yet accepted: accept it first so the
                // phone and control center update, then start it as above. The first block sets
                // isTrigger, so at most one of the two runs per entry.
                if (collider.gameObject.tag == "Player" && !MissionControlCenter.single.doingMisson && !missionNode.isReceived && !isTrigger)
                {

                    MissionControlCenter.single.receiveMissionFreashMobile(missionNode);
                    missionNode.startMission();
                    missionNode.missionGetThing.triggetMission(collider.transform, missionNode.type);
                    missionNode.missionTarget.giveThing.userCar = missionNode.missionGetThing.userCar;
                    gameObject.SetActive(false);
                    isTrigger = true;


                    CarParkGameRule.instanse.hideUI();
                }
            }
            else
            {
                // People missions start the same way but have no pickup object to trigger.
                if (collider.gameObject.tag == "Player" && missionNode.isReceived && MissionControlCenter.single.doingMisson && !isTrigger)
                {
                    missionNode.startMission();
                    gameObject.SetActive(false);
                    isTrigger = true;
                    CarParkGameRule.instanse.hideUI();
                }
                if (collider.gameObject.tag == "Player" && !MissionControlCenter.single.doingMisson && !missionNode.isReceived && !isTrigger)
                {
                    MissionControlCenter.single.receiveMissionFreashMobile(missionNode);
                    missionNode.startMission();
                    gameObject.SetActive(false);
                    isTrigger = true;
                    CarParkGameRule.instanse.hideUI();
                }
            }
        }
        else
        {
            // Higher grades run on every player entry, with no isTrigger check.
            if (collider.gameObject.tag == "Player")
            {
                CarParkGameRule.instanse.hideUI();
                switch (missionNode.type)
                {

                    // Shows the ad UI, hides the spinning marker, takes the car out of its first
                    // state, freezes it and moves the view to the 3D UI camera.
                    case typeId.movie:
                        (missionNode as WatchAdMission).watchADUI.gameObject.SetActive(true);
                        (missionNode as WatchAdMission).rotateItem.transform.parent.gameObject.SetActive(false);
                        gameRule.userCar.GetComponent<PartyBus>().SetFirstState(false);
                        gameRule.followCamera.ChangeCameraByName("Camera1", true);
                        gameRule.userCar.forceStopMotor();
                        gameRule.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        CarParkGameRule.instanse.changeCamera((missionNode as WatchAdMission).watchADUI.transform, "3DuiCamera");
                        // After 0.5 s the 3D UI opens and the car is moved to the mission's point.
                        DOVirtual.DelayedCall(0.5f, () =>
                        {
                            GetComponent<WatchADBehavior>().leve3dUI.showUI();
                            (missionNode as WatchAdMission).moveCarToPoint();
                        });

                        break;

                    case typeId.garage:
                        (missionNode as GoGarageMission).goGarageUI.gameObject.SetActive(true);
                        (missionNode as GoGarageMission).rotateItem.transform.parent.gameObject.SetActive(false);
                        gameRule.userCar.GetComponent<PartyBus>().SetFirstState(false);
                        gameRule.followCamera.ChangeCameraByName("Camera1", true);
                        CarParkGameRule.instanse.userCar.forceStopMotor();
                        gameRule.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        CarParkGameRule.instanse.changeCamera((missionNode as GoGarageMission).goGarageUI.transform, "3DuiCamera");
                        DOVirtual.DelayedCall(0.5f, () =>
                        {
                            GetComponent<GoGarageBehavior>().leve3dUI.showUI();
                            (missionNode as GoGarageMission).moveCarToPoint();
                        });

                        break;

                    // Oil follows the same steps but does not switch the follow camera to
                    // "Camera1".
                    case typeId.oil:
                        (missionNode as BuyOilMission).buyOilUI.gameObject.SetActive(true);
                        (missionNode as BuyOilMission).rotateItem.transform.parent.gameObject.SetActive(false);
                        gameRule.userCar.GetComponent<PartyBus>().SetFirstState(false);
                        CarParkGameRule.instanse.userCar.forceStopMotor();
                        gameRule.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
                        CarParkGameRule.instanse.changeCamera((missionNode as BuyOilMission).buyOilUI.transform, "3DuiCamera");
                        DOVirtual.DelayedCall(0.5f, () =>
                        {
                            GetComponent<BuyOilBehavior>().leve3dUI.showUI();
                            (missionNode as BuyOilMission).moveCarToPoint();
                        });
                        break;
                }
            }
        }


    }















}
