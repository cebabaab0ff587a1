/*
 * Drives the in-game HUD and its menus. Each frame it writes the clock from gameRule.time and
 * passes the user car's speed to speedInfo. Pause, fail and win panels are switched on and then
 * animated through named UITween calls. Closing pause hides its panel only after a delayed call
 * tagged "ClosePause", and OpenPause kills that call so a quick reopen is not hidden again. The
 * skip button and the control buttons are always toggled in opposite directions.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{
    public CarParkGameRule gameRule;
    public SpeedInfo speedInfo;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;
    public Text starTimeText;

    public GameObject pause;
    public GameObject freeModePausePanel;

    public GameObject win;
    public GameObject fail;

    public Text starBonue;
    public Text timeBonus;
    public Text totalBonus;
    public Text starInfo;
    public Text timeInfo;

    public Text failHint;

    public GameObject blackmask;
    public Button skipButton;
    public RectTransform controlButtonsRoot;

    public bool isShowFail;

    public float showMenuDuration = 1;
    public float hideMenuDuration = 1;
    public bool inShowingmenu;

    string timeFormat = "{0:D2}:{1:D2}";

    public GameObject normalModeTimeInfo;

    void Awake()
    {
        blackmask.SetActive(true);
    }

    void Start()
    {
        Destroy(blackmask, 0.5f);
    }

    public void OpenPause()
    {
        if (!CarParkGameRule.instanse.isInFreeMode)
        {
            pause.SetActive(true);
            milaTor.Widget.UITween.ShowTween("Pause");
        }
        else
        {
            freeModePausePanel.SetActive(true);
            milaTor.Widget.UITween.ShowTween("Pause");
        }

        // inShowingmenu is only ever cleared here, once the show duration has passed; this class
        // never sets it true.
        DOVirtual.DelayedCall(showMenuDuration, () => { inShowingmenu = false; });
        // A close still pending from ClosePause would deactivate the panel that was just opened,
        // so the tagged delayed call is killed.
        DOTween.Kill("ClosePause");
    }

    public void ClosePause()
    {
        milaTor.Widget.UITween.HideTween("Pause");

        if (!CarParkGameRule.instanse.isInFreeMode)
        {
            // The third argument makes the delay ignore timeScale, so the panel still hides if the
            // game clock is paused.
            DOVirtual.DelayedCall(hideMenuDuration, () => { pause.SetActive(false); }, true).SetId("ClosePause");
        }
        else
        {
            DOVirtual.DelayedCall(hideMenuDuration, () => { freeModePausePanel.SetActive(false); }, true).SetId("ClosePause");
        }
    }

    public void OpenFail()
    {
        // isShowFail is never reset here, so the fail panel and its tween run at most once per
        // instance.
        if (!isShowFail)
        {
            fail.SetActive(true);
            milaTor.Widget.UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }

    public void OpenWin()
    {
        win.SetActive(true);
        milaTor.Widget.UITween.ShowTween("win");
    }

    public int nowGameGetMoney { get; set; }

    public void SetWinInfo(int starB, int timeB, string starsinfoB, string timeinfoB)
    {
        starBonue.text = "" + starB;
        timeBonus.text = "" + timeB;
        // Only the time bonus is stored as earned money; the star bonus shows in the total text
        // but is not kept.
        nowGameGetMoney = timeB;
        totalBonus.text = "" + (starB + timeB);
        starInfo.text = starsinfoB;
        timeInfo.text = timeinfoB;
    }

    // Update is called once per frame

    void Update()
    {
        FreashTime();
        if (gameRule.userCar != null)
        {
            speedInfo.SetSpeed(gameRule.userCar.Speed);
        }
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        failHint.text = info;
        milaTor.Widget.UITween.ShowTween("ShowInfo");
    }

    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }

    public void FreashStarTime(float time)
    {
        // The cast truncates: 125.7 seconds gives minute 2 and second 5, shown as "02:05".
        int minute = (int)(time / 60);
        int second = (int)(time - minute * 60);

        starTimeText.text = minute.ToString("00") + ":" + second.ToString("00");
    }

    void FreashTime()
    {
        // Same truncating split as FreashStarTime, formatted through timeFormat; 59.9 seconds
        // shows "00:59".
        int minute = (int)(gameRule.time / 60);
        int second = (int)(gameRule.time - minute * 60);

        gameTimeText.text = string.Format(timeFormat, minute, second);
    }

    public void SetSkipButtonState(bool showFlag)
    {
        if (showFlag)
        {
            // The skip button appears only past level 3, but the controls are hidden whenever the
            // skip state is shown, at any level.
            if (skipButton != null && CarParkGameRule.instanse.level > 3)
            {
                skipButton.gameObject.SetActive(true);
            }
            SetControlShow(false);
        }
        else
        {
            if (skipButton != null)
            {
                skipButton.gameObject.SetActive(false);
            }
            SetControlShow(true);
        }
    }

    public void SetControlShow(bool show)
    {
        // Unity's bool check also treats a destroyed RectTransform as missing.
        if (!controlButtonsRoot)
        {
            return;
        }

        if (show)
        {
            controlButtonsRoot.localScale = Vector3.one;
        }
        else
        {
            // Scaling to zero hides the buttons while leaving their GameObject active.
            controlButtonsRoot.localScale = Vector3.zero;
        }
    }
}
