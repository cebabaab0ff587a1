/*
 * Runs the in-game phone screen for missions. receiveMessage adds an offered mission to
 * mobileMissions and creates a matching button in mobileButtons. The freshMobileScreen methods
 * fill the info, distance and reward texts, and freshThreeBtnState picks which of the receive,
 * give-up and delete buttons show. getMission, giveUpMission, deleteMission and
 * freshBtnFromMission move a mission through accepting, abandoning and removal, keeping
 * MissionControlCenter.single, MapControlCenter's map points and the "freshBtnState" notification
 * in step. The two lists are index-parallel: entry i of mobileMissions belongs to button i, and
 * every add or removal here touches both at the same index.
 */
using System.Collections.Generic;
using DG.Tweening;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class MissionMobileSystem : MonoBehaviour
{

    public List<MissionBaseNode> mobileMissions;
    public List<MobileMissionButton> mobileButtons;
    public Transform missionListParent;
    public Button receiveBtn;
    public Button deleteBtn;
    public Button giveUpButton;
    public Text missionInfo;
    public Text missionDistance;
    public Text missionReward;
    public GameObject missionBtnPrefab;
    public GameObject specialMissionBtnPrefab;
    /// <summary>
    /// Button of the accepted mission. getMission sets it, giveUpMission clears it, and
    /// deleteMission prefers it when choosing what to show next.
    /// </summary>
    public MobileMissionButton currentMissionBtn;
    /// <summary>
    /// Button whose mission getMission accepts and deleteMission removes. deleteMission clears it,
    /// then picks a replacement after its delay.
    /// </summary>
    public MobileMissionButton selectMissionBtn;

    /// <summary>
    /// Mission of selectMissionBtn, or null when none is selected. freshBtnFromMission compares
    /// against it to choose its removal path.
    /// </summary>
    public MissionBaseNode selectMissionNode
    {
        get
        {
            if (selectMissionBtn != null)
            {
                return selectMissionBtn.missionNode;
            }
            else
            {
                return null;
            }
        }
    }
    public MobileIcon mobileIcon;

    /// <summary>
    /// Pool of names handed out by getRandomName. Each drawn name moves to peopleUsedNames until
    /// the pool is empty, and then the pool is refilled from it.
    /// </summary>
    public List<string> peopleNames = new List<string>();
    List<string> peopleUsedNames = new List<string>();
    MapControlCenter mapCenter;

    MissionMiniMap mobileMap;
    public bool isMobileState;
    public enum MissionButtonState
    {
        Receive,
        GiveUp,
        NoMessage,
        NoReceive,
    }

    // Use this for initialization
    void Start()
    {
        // Registers with the control center and the icon so they can call back into this instance.
        // Both must already be assigned when this runs.
        MissionControlCenter.single.mobileSystem = this;
        mobileIcon.mobileSystem = this;
        // The lists are replaced here, so any entries set in the Inspector are dropped and the
        // count check below always passes, showing the empty screen at start.
        mobileButtons = new List<MobileMissionButton>();
        mobileMissions = new List<MissionBaseNode>();
        if (mobileMissions.Count <= 0)
        {
            freshMobileNoMessage();
        }
        mapCenter = MapControlCenter.single;
        goBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Tells a button whether it should be the auto-selected one. It returns true for the accepted
    /// or selected button or, when neither exists, for whichever button is first among its
    /// siblings. It returns false for null.
    /// </summary>
    public bool CheckAutoSelectMissionButton(MobileMissionButton btn)
    {
        if (btn == null)
        {
            return false;
        }
        else
        {
            if (currentMissionBtn == btn || selectMissionBtn == btn)
            {
                return true;
            }
            else if (currentMissionBtn == null && selectMissionBtn == null && btn.transform.GetSiblingIndex() == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds an incoming mission: shakes the icon, stores it, builds its button and marks its map
    /// point as offered but not accepted. The list add comes before addFreshMessages, so the
    /// mission and its button end up at the same index.
    /// </summary>
    public void receiveMessage(MissionBaseNode missionNode)
    {
        mobileIcon.shake();
        mobileMissions.Add(missionNode);
        addFreshMessages(missionNode);
        mapCenter.haveMissionNoIsReceived(missionNode.mappingMapPoint);

    }

    public virtual void addFreshMessages(MissionBaseNode missionNode)
    {
        MobileMissionButton btn = null;
        // High grade uses the special prefab and places it first in the list. Medium uses the same
        // prefab in normal order, and low uses the plain prefab.
        switch (missionNode.missionGrade)
        {
            case MissionGrade.high:
                btn = Instantiate(specialMissionBtnPrefab).GetComponent<SpecialMobileMissionButton>();
                btn.transform.parent = missionListParent;
                btn.transform.SetSiblingIndex(0);
                break;
            case MissionGrade.medium:
                btn = Instantiate(specialMissionBtnPrefab).GetComponent<SpecialMobileMissionButton>();
                break;
            case MissionGrade.low:
                btn = Instantiate(missionBtnPrefab).GetComponent<MobileMissionButton>();
                break;
        }

        // Garage, oil and insurance missions get no contact name. Every other type draws one,
        // which the freshMobileScreen texts later show.
        if (missionNode.type != typeId.garage
        && missionNode.type != typeId.oil
        && missionNode.type != typeId.insurance)
        {
            missionNode.mobileName = getRandomName();

        }

        // Setup order: link the button to this system, parent it under the list at unit scale
        // (reparenting keeps world scale, so localScale can change), then fill it from the node.
        // The notification lets existing buttons refresh their look.
        btn.InitMissionButton(this);
        btn.transform.SetParent(missionListParent);
        btn.transform.localScale = Vector3.one;
        btn.init(missionNode, false);
        mobileButtons.Add(btn);
        NotificationCenter.DefaultCenter.PostNotification(this, "freshBtnState");
    }

    /// <summary>
    /// Draws a name without repeats until the pool runs out. Example: with pool {A, B}, the first
    /// call picks one, say B, leaving {A} and used {B}. The second call returns A. The third finds
    /// the pool empty, moves A and B back, and draws again.
    /// </summary>
    public string getRandomName()
    {
        if (peopleNames.Count == 0)
        {
            peopleNames.AddRange(peopleUsedNames);
            peopleUsedNames.Clear();
        }
        int index = Random.Range(0, peopleNames.Count);
        string name = peopleNames[index];
        peopleUsedNames.Add(name);
        peopleNames.RemoveAt(index);
        return name;
    }

    /// <summary>
    /// Fills the texts for an accepted mission, phrased as instructions. The default branch covers
    /// the delivery-style types.
    /// </summary>
    public void freshMobileScreenReceived(MissionBaseNode missionNode)
    {
        string info = string.Empty;
        switch (missionNode.type)
        {
            case typeId.oil:
                info = "Go to the station to get some gas.";
                break;
            case typeId.garage:
                info = "Let's go to the garage and see what vehicles we have.";
                break;
            case typeId.movie:
                info = "Let's go to see a movie and have a rest.";
                break;
            case typeId.people:
                info = "Please transport " + missionNode.mobileName + " to " + missionNode.missionTarget.targetName;
                break;
            default:
                info = "Please deliver the " + missionNode.mobileInfo + " to " + missionNode.mobileName + " whoes address is " + missionNode.missionTarget.targetName;
                break;

        }

        missionInfo.text = info;
        // The distance value is followed by a literal "0M", so a distance of 12 reads "Distance:
        // 120M".
        missionDistance.text = "Distance: " + missionNode.missionDistance + "0M";
        missionReward.text = "Reward: " + missionNode.missionReward + "";
        FreshMissionState(missionNode);

    }

    /// <summary>
    /// Chooses the button layout. With a mission in progress, it uses Receive if this node is the
    /// accepted one and NoReceive otherwise. With none in progress, it uses GiveUp, which offers
    /// receive and delete.
    /// </summary>
    void FreshMissionState(MissionBaseNode missionNode)
    {
        if (MissionControlCenter.single.doingMisson)
        {
            if (missionNode.isReceived)
            {
                freshThreeBtnState(MissionButtonState.Receive);

            }
            else
            {
                freshThreeBtnState(MissionButtonState.NoReceive);

            }

        }
        else
        {
            freshThreeBtnState(MissionButtonState.GiveUp);
        }
    }
    /// <summary>
    /// Fills the texts for a mission still on offer, shown while browsing. It uses the same
    /// distance, reward and button logic as freshMobileScreenReceived.
    /// </summary>
    public void freshMobileScreen(MissionBaseNode missionNode)
    {
        string info = string.Empty;
        switch (missionNode.type)
        {
            case typeId.oil:
                info = "Go to the station to get some gas.";
                break;
            case typeId.garage:
                info = "Let's go to the garage and see what vehicles we have.";
                break;
            case typeId.movie:
                info = "Let's go to see a movie and have a rest.";
                break;
            case typeId.people:
                info = missionNode.mobileName + " needs a shuttle service at " + missionNode.missionTarget.targetName;
                break;
            default:
                info = "You got an order from " + missionNode.missionName;
                break;

        }

        missionInfo.text = info;
        missionDistance.text = "Distance: " + missionNode.missionDistance + "0M";
        missionReward.text = "Reward: " + missionNode.missionReward + "";
        FreshMissionState(missionNode);

    }

    /// <summary>
    /// Receive shows only give-up, GiveUp shows receive and delete, NoReceive shows only delete,
    /// and NoMessage hides all three.
    /// </summary>
    public void freshThreeBtnState(MissionButtonState state)
    {
        switch (state)
        {
            case MissionButtonState.Receive:
                receiveBtn.gameObject.SetActive(false);
                giveUpButton.gameObject.SetActive(true);
                deleteBtn.gameObject.SetActive(false);
                break;
            case MissionButtonState.GiveUp:
                receiveBtn.gameObject.SetActive(true);
                giveUpButton.gameObject.SetActive(false);
                deleteBtn.gameObject.SetActive(true);
                break;

            case MissionButtonState.NoMessage:
                receiveBtn.gameObject.SetActive(false);
                giveUpButton.gameObject.SetActive(false);
                deleteBtn.gameObject.SetActive(false);
                break;
            case MissionButtonState.NoReceive:
                receiveBtn.gameObject.SetActive(false);
                giveUpButton.gameObject.SetActive(false);
                deleteBtn.gameObject.SetActive(true);
                break;
        }

        // In level mode the buttons keep the visibility chosen above but cannot be pressed.
        bool interactable = !ModeInfo.GetSington().IsInLevelMode;
        receiveBtn.interactable = interactable;
        giveUpButton.interactable = interactable;
        deleteBtn.interactable = interactable;

    }

    public void freshMobileNoMessage()
    {
        missionInfo.text = "No assignment available";
        missionDistance.text = string.Empty;
        missionReward.text = string.Empty;
        freshThreeBtnState(MissionButtonState.NoMessage);

    }


    public Transform goBtn;

    /// <summary>
    /// Accepts the selected mission. It needs at least one mission and none in progress, and
    /// selectMissionBtn must then be set because its node is read directly. Marking the node
    /// received and setting doingMisson before the notification lets the buttons redraw with the
    /// new state.
    /// </summary>
    public void getMission()
    {

        if (mobileMissions.Count <= 0)
            return;

        if (MissionControlCenter.single.doingMisson)
        {
            return;
        }
        else
        {
            currentMissionBtn = selectMissionBtn;

            currentMissionBtn.missionNode.isReceived = true;

            MissionControlCenter.single.currentMission = currentMissionBtn.missionNode;

            MissionControlCenter.single.doingMisson = true;

            NotificationCenter.DefaultCenter.PostNotification(this, "freshBtnState");
            freshThreeBtnState(MissionButtonState.Receive);
            mapCenter.receiveMissionPoint(currentMissionBtn.missionNode.mappingMapPoint);

        }
        // Only reached through the else branch, after currentMission has been set.
        MissionControlCenter.single.recieveMission();

        freshMobileScreenReceived(currentMissionBtn.missionNode);
        // goBtn shows only while a mission is accepted. giveUpMission and freshBtnFromMission hide
        // it again.
        goBtn.gameObject.SetActive(true);

        mobileIcon.freshMissionInfoPanel();
    }



    /// <summary>
    /// Removes the selected mission. The matching button is found by reference, its mission is
    /// removed from the control center and the map, and the button stops observing before it is
    /// destroyed. Removing index i from both lists keeps them parallel. If no button matches,
    /// nothing is removed, but the delayed refresh still runs.
    /// </summary>
    public void deleteMission()
    {
        if (mobileMissions.Count <= 0)
            return;
        for (int i = 0; i < mobileButtons.Count; i++)
        {
            if (mobileButtons[i] == selectMissionBtn)
            {
                MissionControlCenter.single.deleteMission(mobileButtons[i].missionNode);
                selectMissionBtn.missionNode.mappingMapPoint.ToggleMapPointTween(false);
                mapCenter.noSendMissionPoint(mobileButtons[i].missionNode.mappingMapPoint);
                NotificationCenter.DefaultCenter.RemoveObserver(selectMissionBtn, "freshBtnState");


                Destroy(mobileButtons[i].gameObject);
                mobileButtons.RemoveAt(i);
                mobileMissions.RemoveAt(i);
                selectMissionBtn = null;
                break;
            }
        }

        // After 0.1 s the screen is rebuilt. With no missions left, it shows the empty message and
        // recentres the map on the player. Otherwise it selects the accepted mission, or else the
        // first button, and shows it.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            if (mobileMissions.Count <= 0)
            {
                freshMobileNoMessage();
                autoDragPlayerPosition();
            }
            else
            {

                if (currentMissionBtn != null)
                {
                    selectMissionBtn = currentMissionBtn;
                }
                else
                {
                    selectMissionBtn = mobileButtons[0];
                }

                freshMobileScreen(selectMissionBtn.missionNode);
            }
            NotificationCenter.DefaultCenter.PostNotification(this, "freshBtnState");
        });




    }
    /// <summary>
    /// Abandons the accepted mission, and currentMissionBtn must be set. The node's received flag
    /// is cleared so it can be accepted again. Every listed mission's map point is passed back to
    /// the map center.
    /// </summary>
    public void giveUpMission()
    {
        MissionControlCenter.single.giveUpMission();
        MissionControlCenter.single.doingMisson = false;
        currentMissionBtn.missionNode.isReceived = false;
        currentMissionBtn = null;
        MissionControlCenter.single.currentMission = null;
        NotificationCenter.DefaultCenter.PostNotification(this, "freshBtnState");
        freshThreeBtnState(MissionButtonState.GiveUp);
        mapCenter.giveUpMissionPoint(mobileMissions);
        UITween.HideTween("MissionPanel", true);
        goBtn.gameObject.SetActive(false);
    }

    public void autoDragPlayerPosition()
    {
        MapControlCenter.single.autoDragPlayerPosition();
    }

    /// <summary>
    /// Removes a given mission from the phone. If it is the selected one, deleteMission handles it,
    /// including the delayed reselect. Otherwise it is found by index in mobileMissions and removed
    /// from both lists at that index, leaving the selection unchanged.
    /// </summary>
    public void freshBtnFromMission(MissionBaseNode node)
    {
        Debug.Log("delete 1" + node.GetMissionNodeInfoStr() + " -> " + Time.unscaledTime);

        if (selectMissionNode == node)
        {

            Debug.Log("delete 2" + node.GetMissionNodeInfoStr() + " -> " + Time.unscaledTime);
            deleteMission();


        }
        else
        {
            Debug.Log("delete 3" + node.GetMissionNodeInfoStr() + " -> " + Time.unscaledTime);


            int index = mobileMissions.IndexOf(node);

            MissionControlCenter.single.deleteMission(node); //在总容器删除
            node.mappingMapPoint.ToggleMapPointTween(false);
            mapCenter.noSendMissionPoint(node.mappingMapPoint);
            NotificationCenter.DefaultCenter.RemoveObserver(mobileButtons[index], "freshBtnState");



            Destroy(mobileButtons[index].gameObject);
            mobileMissions.RemoveAt(index);
            mobileButtons.RemoveAt(index);
        }
        goBtn.gameObject.SetActive(false);
    }

    public void freshMapPoints()
    {
        for (int i = 0; i < mobileMissions.Count; i++)
        {
            mapCenter.haveMissionNoIsReceived(mobileMissions[i].mappingMapPoint);
        }
    }

    /// <summary>
    /// Points the current guide step at the first button and turns off the list's layout group so
    /// it stops arranging children during the guide. FiniishMissionButtonGuide turns the layout
    /// group back on.
    /// </summary>
    public void StartMissionButtonGuide()
    {
        if (mobileButtons.Count > 0)
        {
            this.mobileIcon.guideSystem.CurrentGuide.guideBtn = mobileButtons[0].gameObject;

            LayoutGroup lay = missionListParent.GetComponent<LayoutGroup>();
            if (lay != null)
            {
                lay.enabled = false;
            }
        }
    }

    public void FiniishMissionButtonGuide()
    {
        LayoutGroup lay = missionListParent.GetComponent<LayoutGroup>();
        if (lay != null)
        {
            lay.enabled = true;
        }
    }
}
