/*
 * Keeps game-mode flags and the last car pose in PlayerPrefs and sums the stars across levels,
 * reached through a lazily created singleton. GetSington builds a persistent GameObject on first
 * call, adds this component and seeds defaults through GameStartSet; Unity later runs Start on it,
 * which calls GameStartSet again and copies unlockStarsNumber from the user data. Each bool
 * property reads or writes a 0/1 int under the key held in its string field, so changing a key
 * string after data is saved makes that flag read its default.
 */
using UnityEngine;


public class ModeInfo : MonoBehaviour
{
    /// <summary>
    /// Assigned only in GetSington; a ModeInfo placed in a scene by hand is not stored here.
    /// </summary>
    private static ModeInfo sington;

    public string IsFreeModePrefs = "IsFreeMode";
    public string FreeModeIsUnLockPrefs = "FreeModeIsUnLock";
    public string HaveEnteredFreeModePrefs = "HaveEnteredFreeMode";

    private string IsLevelModePrefs = "IsLevelMode";
    private string LevelModeUnlockPrefs = "LevelModeUnlock";

    private string CareerModeUnlockPrefs = "CareerModeUnlock";

    //记录上一次停车位置
    public string carPosition_X = "carPosition_X";
    public string carPosition_Y = "carPosition_Y";
    public string carPosition_Z = "carPosition_Z";
    public string carAngle_X = "carAngle_X";
    public string carAngle_Y = "carAngle_Y";
    public string carAngle_Z = "carAngle_Z";

    /// <summary>
    /// Default kept only until Start replaces it with the value from the user data.
    /// </summary>
    public int unlockStarsNumber = 36;

    public static ModeInfo GetSington()
    {
        // Unity's overloaded null check also treats a destroyed instance as null, so a new one is
        // built in that case.
        if (sington == null)
        {
            GameObject gameRoot = new GameObject();
            gameRoot.name = "ModeInfoSington";
            // Kept across scene loads, so every scene gets the same instance.
            DontDestroyOnLoad(gameRoot);
            sington = gameRoot.AddComponent<ModeInfo>();
            sington.GameStartSet();
        }
        return sington;
    }

    /// <summary>
    /// Each component goes under its own float key; oldCarPosition and oldCarAngle read them back
    /// as zero for keys never stored.
    /// </summary>
    public void StoreCarPosition(Vector3 position, Vector3 angle)
    {
        PlayerPrefs.SetFloat(carPosition_X, position.x);
        PlayerPrefs.SetFloat(carPosition_Y, position.y);
        PlayerPrefs.SetFloat(carPosition_Z, position.z);
        PlayerPrefs.SetFloat(carAngle_X, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z, angle.z);
    }

    public Vector3 oldCarPosition()
    {
        return new Vector3(PlayerPrefs.GetFloat(carPosition_X),
            PlayerPrefs.GetFloat(carPosition_Y),
            PlayerPrefs.GetFloat(carPosition_Z));
    }

    public Vector3 oldCarAngle()
    {
        return new Vector3(PlayerPrefs.GetFloat(carAngle_X),
            PlayerPrefs.GetFloat(carAngle_Y),
            PlayerPrefs.GetFloat(carAngle_Z));
    }

    void Start()
    {
        GameStartSet();
        unlockStarsNumber = Main.Sington().GetUserData().unlockStarsNumber;
    }

    public void GameStartSet()
    {
        // The guard reads 0 when the key is missing, so defaults are written on the first run
        // only: level mode on, every other flag off, then the guard is set to 1.
        if (PlayerPrefs.GetInt("FristTime_Set", 0) == 0)
        {
            IsInFreeMode = false;
            IsFreeModeUnlock = false;
            HaveEnteredFreeMode = false;

            IsInLevelMode = true;
            IsLevelModeUnlock = false;

            IsCareerModeUnlock = false;
            PlayerPrefs.SetInt("FristTime_Set", 1);
        }
    }

    public bool IsInFreeMode
    {
        get
        {
            return ModeInfo.PlayerPrefsIntToBool(IsFreeModePrefs);
        }
        set
        {
            ModeInfo.BoolToPlayerPrefsInt(IsFreeModePrefs, value);
        }
    }

    public bool IsFreeModeUnlock
    {
        get
        {
            return ModeInfo.PlayerPrefsIntToBool(FreeModeIsUnLockPrefs);
        }
        set
        {
            ModeInfo.BoolToPlayerPrefsInt(FreeModeIsUnLockPrefs, value);
        }
    }

    public bool HaveEnteredFreeMode
    {
        get
        {
            return ModeInfo.PlayerPrefsIntToBool(HaveEnteredFreeModePrefs);
        }
        set
        {
            ModeInfo.BoolToPlayerPrefsInt(HaveEnteredFreeModePrefs, value);
        }
    }


    public bool IsInLevelMode
    {
        get
        {
            return ModeInfo.PlayerPrefsIntToBool(IsLevelModePrefs);
        }
        set
        {
            ModeInfo.BoolToPlayerPrefsInt(IsLevelModePrefs, value);
        }
    }

    public bool IsLevelModeUnlock
    {
        get
        {
            return ModeInfo.PlayerPrefsIntToBool(LevelModeUnlockPrefs);
        }
        set
        {
            ModeInfo.BoolToPlayerPrefsInt(LevelModeUnlockPrefs, value);
        }
    }


    public int NowStarNumber()
    {
        int totalStarNumber = 0;
        // Scans level indices 0 to 64 and skips levels with no stored data key; stars of 3 on
        // level 0, 2 on level 1 and no keys elsewhere give 5.
        for (int i = 0; i < 65; i++)
        {
            if (GDEDataExtensions.ExistKey(Main.Sington().GetLevelDataKey(i)))
            {
                totalStarNumber += Main.Sington().GetNowLevelData(i).nowStars;
            }
        }
        return totalStarNumber;
    }

    public bool IsCareerModeUnlock
    {
        get
        {
            return ModeInfo.PlayerPrefsIntToBool(CareerModeUnlockPrefs);
        }
        set
        {
            ModeInfo.BoolToPlayerPrefsInt(CareerModeUnlockPrefs, value);
        }
    }

    public static bool PlayerPrefsIntToBool(string key)
    {
        return PlayerPrefsIntToBool(key, false);
    }

    public static bool PlayerPrefsIntToBool(string key, bool defaultValue)
    {
        // Only a stored 1 reads as true, so a stored 2 reads as false; a missing key returns the
        // default mapped to 1 or 0.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void BoolToPlayerPrefsInt(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
