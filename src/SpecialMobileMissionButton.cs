using UnityEngine.UI;

/// <summary>
/// Button of a high or medium grade job; it also shows the reward.
/// </summary>
public class SpecialMobileMissionButton : MobileMissionButton
{
    public Text rewardText;

    public override void init(MissionBaseNode node, bool select)
    {
        base.init(node, select);
        rewardText.text = node.missionReward.ToString();
    }
}
