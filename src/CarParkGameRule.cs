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
        // From the first entry on, Cover shows its help.
        PlayerPrefs.SetInt("isFirstEnterGame", 1);
        NotificationCenter.DefaultCenter.AddObserver(this, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnRideCar");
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

    // GoUpTriger posts these after it set its vehicle's isCanUse: riding, the vehicle drives and the camera follows it;
    // on foot, the vehicle stands still and the camera follows the rider, who stands beside it.
    void RideCar(Notification notification)
    {
        SwitchRider(((GoUpTriger)notification.data["RideCar"]).car);
    }

    void UnRideCar(Notification notification)
    {
        SwitchRider(((GoUpTriger)notification.data["RideCar"]).car);
    }

    void SwitchRider(GameObject car)
    {
        bool riding = car.GetComponent<VehicleController>().isCanUse;
        RMCRealisticMotorcycleController motor = car.GetComponent<RMCRealisticMotorcycleController>();
        motor.forceStopMotor();
        motor.canControl = riding;
        Transform driver = userCarDriverAnimator.driver.transform;
        if (riding)
        {
            userCarDriverAnimator.SitOnMotor();
        }
        else
        {
            driver.position = car.transform.TransformPoint(new Vector3(-1, 0, 0));
        }
        changeCameraNoFade(riding ? car.transform : driver, "Camera1");
    }

    // The pause panels stop the game's time while they are open.
    public void SetPause(bool pause)
    {
        TimeManager.scale = pause ? 0 : 1;
    }

    public void showUI()
    {
        gameUI.SetActive(true);
    }

    public void hideUI()
    {
        gameUI.SetActive(false);
    }

    public void showGetRewardPanel(bool show)
    {
        getRewardPanel.SetActive(show);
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
