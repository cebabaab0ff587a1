/// <summary>
/// The ad screen: a watched ad pays the job's reward.
/// </summary>
public class WatchADBehavior : StationBehavior
{
    public void WatchAD()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        Main.EarnMoney(mission.missionReward, true);
        FinishStation();
        BackToDrive();
    }
}
