/*
 * Drives the in-game oil gauge: each frame it refreshes the percentage text, fill image and refill
 * countdown from the OilAdder singleton and toggles a low-oil warning. The warning replays a
 * sound, shows a flag and vibrates the device at most once per interval. While the real-money oil
 * purchase is active, the gauge shows full and the percentage and button are hidden. An OnBuyOil
 * notification loads the OilAddCanvas resource after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class OiShowlPanel : MonoBehaviour
{
    public Text pesentText;
    public Image pesentImage;
    public Text remainText;
    public GameObject clickBtn;

    private OilAdder oilsinton;

    public GameObject warningFlag;

    public float oilWarningLimitMin = 5;

    public bool useDeviceVibrate = true;
    public float vibrateIntervalTimeLimit = 2;

    public string warningSoundName;

    float lastVibrateTime = -1;

    AudioSource warningEffect = null;

    public bool CheckWarningFlag()
    {
        // While OilAdder reports that oil can update, no warning is raised whatever the amount;
        // otherwise oil at or below oilWarningLimitMin warns.
        if (OilAdder.GetSington().CanUpdateOil())
        {
            return false;
        }

        if (Main.Sington().GetUserData().gameOil <= oilWarningLimitMin)
        {
            return true;
        }
        return false;
    }

    public void ToggleWarning(bool warning)
    {
        if (warning)
        {
            //播放提示警告声音
            {
                // The audio source is fetched once and reused; since this runs every frame, Play
                // restarts the sound only after it finishes.
                if (warningEffect == null)
                {
                    warningEffect = SoundSetting.PlaySoundWithReturn(warningSoundName);
                }

                if (warningEffect != null && !warningEffect.isPlaying)
                {
                    warningEffect.Play();
                }
            }
        }
        else
        {
            if (warningEffect != null && warningEffect.isPlaying)
            {
                warningEffect.Stop();
            }
        }

        //显示标记
        if (warningFlag != null && warningFlag.activeSelf != warning)
        {
            warningFlag.SetActive(warning);
        }


        //是否需要振动
        if (warning && useDeviceVibrate)
        {
            // With an interval of 2, a vibration at time 10 blocks the next one until Time.time
            // passes 12.
            if ((Time.time - lastVibrateTime) > vibrateIntervalTimeLimit)
            {
                Handheld.Vibrate();
                lastVibrateTime = Time.time;
            }
        }
    }

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnBuyOil");
        ToggleWarning(false);
        if (OilAdder.GetSington().IsRealMoneyOilBuyState)
        {
            pesentText.gameObject.SetActive(false);
            clickBtn.SetActive(false);
        }

        // Cached here because FreshData, called from Update, reads it every frame.
        oilsinton = OilAdder.GetSington();
    }

    void Update()
    {
        ToggleWarning(CheckWarningFlag());
        FreshData();
    }

    public void FreshData()
    {
        if (oilsinton.IsRealMoneyOilBuyState)
        {
            pesentText.gameObject.SetActive(false);
            clickBtn.SetActive(false);
            pesentImage.fillAmount = 1;
        }
        else
        {
            oilsinton.SetTime(remainText, oilsinton.remainAddoilTime);
            pesentText.text = ((int)oilsinton.OilPesent()).ToString() + "%";
            // OilPesent is on a 0–100 scale, so 45 gives the text "45%" and a fill of 0.45.
            pesentImage.fillAmount = oilsinton.OilPesent() / 100;
        }
    }

    public void ToggleButton<T>(T target, bool active) where T : Component
    {
        if (target != null && target.gameObject.activeSelf != active)
        {
            target.gameObject.SetActive(active);
        }
    }

    //通过购买获取OIL则会重置状态
    public void OnBuyOil()
    {
        // The canvas is created 0.1 seconds after the notification rather than inside it.
        DG.Tweening.DOVirtual.DelayedCall(0.1f, () =>
        {
            GameObject uiCanvas = (GameObject)Instantiate(Resources.Load("OilAddCanvas"));
        });
    }
}
