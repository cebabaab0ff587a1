using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One job in the phone's list; clicking it selects the job and shows it on the phone screen.
/// </summary>
public class MobileMissionButton : MonoBehaviour
{
    public MissionBaseNode missionNode;
    public MissionMobileSystem mobileSystem;
    public Image icon;
    public Text missionName;
    public GameObject selectFlag;
    public GameObject receivedFlag;

    public void InitMissionButton(MissionMobileSystem system)
    {
        mobileSystem = system;
        NotificationCenter.DefaultCenter.AddObserver(this, "freshBtnState");
    }

    public virtual void init(MissionBaseNode node, bool select)
    {
        missionNode = node;
        name = node.missionName;
        icon.sprite = node.missionIcon;
        missionName.text = node.missionName;
        if (select)
        {
            clickChange();
        }
    }

    public void clickChange()
    {
        mobileSystem.selectMissionBtn = this;
        if (missionNode.isReceived)
        {
            mobileSystem.freshMobileScreenReceived(missionNode);
        }
        else
        {
            mobileSystem.freshMobileScreen(missionNode);
        }
        foreach (MobileMissionButton button in mobileSystem.mobileButtons)
        {
            button.FreshFlags();
        }
    }

    public void FreshFlags()
    {
        selectFlag.SetActive(mobileSystem.selectMissionBtn == this);
        receivedFlag.SetActive(missionNode.isReceived);
    }

    /// <summary>
    /// With nothing selected, the button the phone picks (the running job, else the first in the
    /// list) selects itself.
    /// </summary>
    void freshBtnState()
    {
        if (mobileSystem.selectMissionBtn == null && mobileSystem.CheckAutoSelectMissionButton(this))
        {
            clickChange();
        }
        FreshFlags();
    }
}
