using UnityEngine;

/// <summary>
/// A target's drop-off point: the bike arriving with the running passenger job for this target ends it.
/// </summary>
public class PeopleGetOffPoint : MonoBehaviour
{
    public MissionTargetNode target;

    void OnTriggerEnter(Collider collider)
    {
        PeopleMission mission = MissionControlCenter.single.currentMission as PeopleMission;
        if (collider.tag == "Player" && mission != null && mission.missionTarget == target)
        {
            mission.getOff();
        }
    }
}
