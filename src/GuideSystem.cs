using System.Collections;
using UnityEngine;

/// <summary>
/// The first-play guide. On a first entry into the daily-job mode it offers guideMission with the
/// target named guideTargetName and points CurrentGuide at the job's button on the phone; once the job
/// is taken the pointer goes, and once it is completed the first entry is over and the timed offers start.
/// </summary>
public class GuideSystem : MonoBehaviour
{
    public GuideStep CurrentGuide;
    public MissionBaseNode guideMission;
    public string guideTargetName;

    void Start()
    {
        if (CarParkGameRule.instanse.isInGuide)
        {
            StartCoroutine(StartGuide());
        }
    }

    IEnumerator StartGuide()
    {
        // One frame later every Start has run: the targets are listed and the phone is registered.
        yield return null;
        MissionControlCenter center = MissionControlCenter.single;
        guideMission.completeAction = FinishGuide;
        center.sendMessageInGuide(guideMission, guideTargetName);
        CurrentGuide.gameObject.SetActive(true);
        center.mobileSystem.StartMissionButtonGuide();
        NotificationCenter.DefaultCenter.AddObserver(this, "freshBtnState");
    }

    // Posted by the phone; once the guide's job is taken the pointer is done.
    void freshBtnState()
    {
        if (CurrentGuide.gameObject.activeSelf && guideMission.isReceived)
        {
            CurrentGuide.gameObject.SetActive(false);
            MissionControlCenter.single.mobileSystem.FiniishMissionButtonGuide();
        }
    }

    void FinishGuide()
    {
        guideMission.completeAction = null;
        PlayerPrefs.SetInt("FirstEnterInGame", 1);
        CarParkGameRule.instanse.isInGuide = false;
        MissionControlCenter.single.StartCoroutine("sendMessage");
    }
}
