using UnityEngine;

/// <summary>
/// The actions of a station's 3D menu; it sits on the station job's MissionStartTrigger.
/// </summary>
public class StationBehavior : SDKComponent
{
    public Level3DUI leve3dUI;

    public StationMission mission
    {
        get { return (StationMission)GetComponent<MissionStartTrigger>().missionNode; }
    }

    /// <summary>
    /// Completes the station's job when it is the one taken.
    /// </summary>
    public void FinishStation()
    {
        if (MissionControlCenter.single.currentMission == mission)
        {
            mission.completeMission();
        }
    }

    /// <summary>
    /// Closes the menu and hands the bike back to the player.
    /// </summary>
    public void BackToDrive()
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        leve3dUI.hideUI();
        leve3dUI.gameObject.SetActive(false);
        mission.rotateItem.transform.parent.gameObject.SetActive(true);
        rule.changeCamera(rule.userCar.transform, "Camera1");
        rule.userPartyBus.SetFirstState(true);
        rule.showUI();
    }
}
