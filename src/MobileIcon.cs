using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The phone icon of the HUD: shakes on a new job and shows the running job.
/// </summary>
public class MobileIcon : MonoBehaviour
{
    public MissionMobileSystem mobileSystem;
    public GuideSystem guideSystem;
    public Image missionIcon;
    public Text missionInfo;

    public float shakeTime = 1;
    public float shakeAngle = 15;
    float shakeRemain;

    public void shake()
    {
        shakeRemain = shakeTime;
    }

    void Update()
    {
        if (shakeRemain > 0)
        {
            shakeRemain -= Time.deltaTime;
            float angle = shakeRemain > 0 ? shakeAngle * (float)System.Math.Sin(shakeRemain * 40) : 0;
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        }
    }

    public void freshMissionInfoPanel()
    {
        missionIcon.sprite = MissionControlCenter.single.currentMission.missionIcon;
        missionInfo.text = mobileSystem.missionInfo.text;
    }
}
