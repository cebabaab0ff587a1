using System.Collections;
using UnityEngine;

/// <summary>
/// The rider on foot in the pickup and delivery scenes.
/// </summary>
public class GuyControl : MonoBehaviour
{
    // Seconds to hand a parcel over, and to walk between the bike and the counter.
    public float handOverTime = 1;
    public float walkTime = 1;
    public Item carriedItem;

    /// <summary>
    /// Pickup: the rider takes the item at "from", walks back, puts it in the bag and rides on.
    /// </summary>
    public void missionToMotor(Transform from, Item item)
    {
        carriedItem = item;
        StartCoroutine(ToMotor(from, item));
    }

    IEnumerator ToMotor(Transform from, Item item)
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        item.AttachTo(from);
        yield return new WaitForSeconds(handOverTime);
        item.AttachTo(rule.userCarDriverAnimator.driver.transform);
        yield return new WaitForSeconds(walkTime);
        item.AttachTo(rule.userPartyBus.bagloader.transform);
        BackOnMotor();
        rule.showUI();
    }

    /// <summary>
    /// Delivery: the rider stands at standPoint and hands the parcel to the receiver; the job is
    /// paid and completed, and the bag and receiver are cleared.
    /// </summary>
    public void motorToSendGood(Transform standPoint, PasserFinalIK receiver)
    {
        Transform driver = CarParkGameRule.instanse.userCarDriverAnimator.driver.transform;
        driver.position = standPoint.position;
        driver.rotation = standPoint.rotation;
        carriedItem.AttachTo(driver);
        StartCoroutine(SendGood(receiver));
    }

    IEnumerator SendGood(PasserFinalIK receiver)
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        MissionBaseNode mission = MissionControlCenter.single.currentMission;
        MissionGiveThing giveThing = mission.missionTarget.giveThing;
        yield return new WaitForSeconds(handOverTime);
        receiver.TakeItem(carriedItem);
        rule.showGetRewardPanel(true);
        Main.EarnMoney(mission.missionReward, true);
        yield return new WaitForSeconds(walkTime);
        mission.completeMission();
        rule.userPartyBus.bagloader.destroyBag();
        giveThing.destroyPeople();
        carriedItem = null;
        BackOnMotor();
    }

    void BackOnMotor()
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        rule.userCarDriverAnimator.SitOnMotor();
        rule.changeCameraNoFade(rule.userCar.transform, "Camera1");
        rule.userPartyBus.SetFirstState(true);
    }
}
