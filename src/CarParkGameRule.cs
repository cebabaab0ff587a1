using System.Collections;
using UnityEngine;

/// <summary>
/// The in-game rule: holds the player's bike and its parts, the HUD and the camera, and starts the
/// scene's parts that nothing else starts.
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule instanse;

    public CarSpawnPoint spawnPoint;
    public RMCRealisticMotorcycleController userCar;
    public MotorDriverAnimator userCarDriverAnimator;
    public PartyBus userPartyBus;
    public MissionArrow missionArrow;
    public FollowCamera followCamera;

    public bool isInGuide;
    public bool isInFreeMode;
    public bool isInLevelMode;

    public float time;
    public int level;

    // HUD shown while driving, and the panel shown while a reward is paid.
    public GameObject gameUI;
    public GameObject getRewardPanel;

    Transform fadeCameraTarget;
    string fadeCameraName;

    void Awake()
    {
        // Set in Awake: MissionControlCenter.Start reads it to place the bike.
        instanse = this;
        isInFreeMode = ModeInfo.GetSington().IsInFreeMode;
        isInLevelMode = ModeInfo.GetSington().IsInLevelMode;
        // The guide runs on the first entry into the daily-job mode, the one MissionControlCenter
        // holds offers back for until "FirstEnterInGame" is set.
        isInGuide = !isInFreeMode && !isInLevelMode && PlayerPrefs.GetInt("FirstEnterInGame", 0) == 0;
        level = Main.Sington().GetUserData().nowlevel;
    }

    void Start()
    {
        StartCoroutine(StartScene());
    }

    IEnumerator StartScene()
    {
        // One frame later every Start has run: the bike is placed and the phone is registered.
        yield return null;
        MissionControlCenter.single.StartSendMissionMessage();
        if (isInFreeMode)
        {
            LevelCreator creator = FindObjectOfType<LevelCreator>();
            creator.initFreeMode();
            creator.MotorBikeEndGetOff();
            foreach (FreeModeLevel freeLevel in FindObjectsOfType<FreeModeLevel>())
            {
                freeLevel.MissionStart();
            }
        }
    }

    void OnDestroy()
    {
        // Leaving the scene keeps the nearest spawn point for the next daily-job session.
        if (!isInLevelMode)
        {
            MissionControlCenter.SaveSpawnPointIndex();
        }
    }

    public void showUI()
    {
        gameUI.SetActive(true);
    }

    public void hideUI()
    {
        gameUI.SetActive(false);
    }

    public void showGetRewardPanel(bool flag)
    {
        getRewardPanel.SetActive(flag);
    }

    /// <summary>
    /// Fades out, points the named camera at target, and fades back in.
    /// </summary>
    public void changeCamera(Transform target, string cameraName)
    {
        fadeCameraTarget = target;
        fadeCameraName = cameraName;
        FadeEffect.DoFade(0.2f, gameObject, "ChangeCameraInFade");
    }

    void ChangeCameraInFade()
    {
        changeCameraNoFade(fadeCameraTarget, fadeCameraName);
    }

    public void changeCameraNoFade(Transform target, string cameraName)
    {
        followCamera.target = target;
        followCamera.ChangeCameraByName(cameraName, true);
    }
}
