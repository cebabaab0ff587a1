using UnityEngine;

/// <summary>
/// A passenger job: the passenger gets on the bike's seat at the start point and off at the target's
/// peopleGetOffPoint, where the job is paid and completed.
/// </summary>
public class PeopleMission : MissionBaseNode
{
    public GameObject passager;

    public override void startMission()
    {
        base.startMission();
        passager = CarParkGameRule.instanse.userPartyBus.passagerSeat.loaderPeople();
    }

    public void getOff()
    {
        Destroy(passager);
        passager = null;
        Main.EarnMoney(missionReward, true);
        completeMission();
    }

    public override void giveUpMission()
    {
        base.giveUpMission();
        Destroy(passager);
        passager = null;
    }
}
