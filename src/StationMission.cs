using UnityEngine;

/// <summary>
/// A job at a station (ad screen, garage, oil): entering opens the station's 3D menu. These jobs
/// have no target, so completing one skips the target and delivery parts of the base.
/// </summary>
public class StationMission : MissionBaseNode
{
    public RotateItem rotateItem;
    // Where the car stands while the menu is open.
    public Transform carPoint;

    public void moveCarToPoint()
    {
        Transform car = CarParkGameRule.instanse.userCar.transform;
        car.position = carPoint.position;
        car.rotation = carPoint.rotation;
    }

    public override void completeMission()
    {
        MissionControlCenter.single.doingMisson = false;
        isReceived = false;
        trigger.isTrigger = false;
        MissionControlCenter.single.completeFreashMobile(this);
        GpsControlCenter.single.deletenavigationPath(this);
        CarParkGameRule.instanse.missionArrow.removeTarget();
        if (completeAction != null)
        {
            completeAction();
        }
    }
}
