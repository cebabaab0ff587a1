/*
 * Builds a modal dialog from the Dialog resource and routes its button presses to another object
 * by method name. AddInfo and AddWatchADInfo destroy the dialog held in the static field,
 * instantiate a new one under FinalPosition.GetFWindow(), fill in its text and callback names,
 * toggle keyword-matched extra panels, and then play the entry tweens. While the dialog is open,
 * Update swaps the ad button sprite, and in single-button mode chooses between the buy and watch
 * buttons, depending on whether a reward ad is ready. Button handlers send the stored method name
 * to messTarget with SendMessage and then call Close, which sends backcall and destroys the
 * dialog.
 */
using System.Collections.Generic;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.UI;

public class InfoWindowsCtrl : SDKComponent {
    public const string notenoughMoney = "Not enough cash!\nDo you wanna buy some?";

    public const string checkinternet = "Please check your internet connection";

    public const string notAdCheckinternet = "No Ad Available PLEASE CHECK YOUR INTERNET CONNECTION.";

    /// <summary>
    /// Holds the dialog most recently opened by AddInfo or AddWatchADInfo. Each of those destroys
    /// it before opening a new one.
    /// </summary>
    private static InfoWindowsCtrl sington;

    public Text info;

    public Text moneyInfo;

    public Transform body;

    public UITween bgImage;

    /// <summary>
    /// This object receives every callback by name through SendMessage. The names in messFunction,
    /// noFunction, watchadFunction and backcall are looked up on it.
    /// </summary>
    public GameObject messTarget;

    public string messFunction;

    public string noFunction;

    public GameObject ok;

    public GameObject yes;

    public GameObject no;

    public GameObject closeButton;

    public GameObject buyOBJ;

    public GameObject watchOBJ;

    public bool istip;

    public List<SpecialTypePanel> specialInfoTypes = new List<SpecialTypePanel>();



    public Text itembuyText;

    public Image buttonimage;

    public Sprite noad;

    public Sprite havead;

    public Sprite haveoil;

    public string watchadFunction;

    public string backcall;

    /// <summary>
    /// Neither AddInfo nor AddWatchADInfo sets this, so its value comes from the instantiated
    /// object.
    /// </summary>
    public bool isSingleButton;

    /// <summary>
    /// AddList puts each panel's items into the show list or the hide list, depending on whether
    /// the message matches that panel's keywords. The main text is hidden if any matching panel
    /// asks for it. Hiding runs after showing, so an item that ends up in both lists is left
    /// inactive.
    /// </summary>
    public void CheckSpecialInfoType(string message) {
        var showAble_items = new List<GameObject>();
        var hideAble_items = new List<GameObject>();
        var HideComanageMessageText = false;
        for (int v = 0; v < specialInfoTypes.Count; v++) {
            var check = specialInfoTypes[v].CheckMatchKeyWords(message);
            UnlockTypePanel.AddList(ref showAble_items, ref hideAble_items, specialInfoTypes[v].items, check);
            if (specialInfoTypes[v].hideComanageMessageText && check) {
                HideComanageMessageText = true;
            }
        }
        UnlockTypePanel.ToggleOjectActive(info, !HideComanageMessageText);
        UnlockTypePanel.ToggleOjectActive(showAble_items, true);
        UnlockTypePanel.ToggleOjectActive(hideAble_items, false);
    }

    /// <summary>
    /// SendMessage calls the named method on every script on messTarget. The dialog closes even
    /// when no name or target is set.
    /// </summary>
    public void OnYes() {
        if (!string.IsNullOrEmpty(messFunction) && messTarget != null) {
            messTarget.SendMessage(messFunction);
        }
        Close();
    }

    public void OnNo() {
        if (noFunction != string.Empty && messTarget != null) {
            messTarget.SendMessage(noFunction);
        }
        Close();
    }

    public void PlayButton() {
        info.GetComponent<UITween>().Show();
    }

    /// <summary>
    /// A tip dialog animates only the ok button. Any other dialog animates buy, watch, yes and no,
    /// whether or not they are active.
    /// </summary>
    public void PlayButton2() {
        if (istip) {
            ok.GetComponent<UITween>().Show();
        } else {
            buyOBJ.GetComponent<UITween>().Show();
            watchOBJ.GetComponent<UITween>().Show();
            yes.GetComponent<UITween>().Show();
            no.GetComponent<UITween>().Show();
        }
    }

    /// <summary>
    /// This runs every frame, so the buttons follow reward-ad availability while the dialog is
    /// open. In single-button mode, the button that is shown is moved to ok's anchored position.
    /// From the next frame on, this overrides AddInfo's deactivation of watch and buy.
    /// </summary>
    void Update() {
        if (SDKManager.Instance().IsRewardAdReady()) {
            if (isSingleButton) {
                watchOBJ.SetActive(true);
                buttonimage.sprite = haveoil;
                buyOBJ.SetActive(false);
                watchOBJ.GetComponent<RectTransform>().anchoredPosition =
                    ok.GetComponent<RectTransform>().anchoredPosition;
            } else {
                buttonimage.sprite = havead;
            }
        } else {
            if (isSingleButton) {
                buttonimage.sprite = noad;
                buyOBJ.SetActive(true);
                watchOBJ.SetActive(false);
                buyOBJ.GetComponent<RectTransform>().anchoredPosition =
                    ok.GetComponent<RectTransform>().anchoredPosition;
            } else {
                buttonimage.sprite = noad;
            }
        }
    }

    /// <summary>
    /// Nothing happens when watchadFunction is empty. If no ad is ready, AddInfo replaces the
    /// current dialog with a tip aimed at this object. Unity defers Destroy to the end of the
    /// frame, so the Close that follows still sends backcall.
    /// </summary>
    public void OnWatchAd() {
        if (watchadFunction != string.Empty) {
            if (SDKManager.Instance().IsRewardAdReady()) {
                SDKManager.Instance().WatchRewardAd(this);
            } else {
                AddInfo(this.gameObject, notAdCheckinternet, "", true);
                Close();
            }
            return;
        }
    }

    /// <summary>
    /// This is the SDKComponent override reached after WatchRewardAd(this). The reward method is
    /// sent to messTarget before Close sends backcall.
    /// </summary>
    public override void OnRewardAdCompleted() {
        Debug.Log("看广告成功执行事件：" + watchadFunction);
        messTarget.SendMessage(watchadFunction);
        Close();
    }

    /// <summary>
    /// backcall is sent before the dialog is destroyed, so its receiver is notified on every path
    /// that closes the dialog.
    /// </summary>
    public void Close() {
        if (backcall != string.Empty) {
            messTarget.SendMessage(backcall);
        }
        Destroy(gameObject);
    }

    public static void AddInfo(GameObject target, string info, string yesFunction = "", bool isTip = false, string nofunction = "",
                               string iteminfo = "") {
        if (sington != null) {
            Destroy(sington.gameObject);
        }
        // The prefab is loaded from Resources by the name Dialog and must carry this component.
        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.ok.GetComponent<UITween>().SetShow();
        sington.yes.GetComponent<UITween>().SetShow();
        sington.no.GetComponent<UITween>().SetShow();
        sington.watchOBJ.SetActive(false);
        sington.buyOBJ.SetActive(false);
        sington.bgImage.Show();
        // Assigning transform.parent keeps the world transform, so scale and anchored position are
        // reset to fit the new parent.
        sington.transform.parent = FinalPosition.GetFWindow();
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;
        sington.messTarget = target;
        sington.messFunction = yesFunction;
        sington.noFunction = nofunction;
        sington.istip = isTip;
        sington.closeButton.gameObject.SetActive(false);
        // When iteminfo is empty, the prefab's money text is left unchanged.
        if (iteminfo != string.Empty) {
            sington.moneyInfo.text = iteminfo;
        }
        // Panels are matched against the message text itself, so the keywords must appear in info.
        sington.CheckSpecialInfoType(info);
        sington.PlayButton();
        sington.PlayButton2();
    }

    public static void AddWatchADInfo(GameObject target, string info, string itemtext = "", string buyFunction = "",
                                      string watchadFunction = "", string backcall = "") {
        if (sington != null) {
            Destroy(sington.gameObject);
        }
        sington = ((GameObject)Instantiate(Resources.Load("Dialog"))).GetComponent<InfoWindowsCtrl>();
        sington.info.GetComponent<UITween>().SetShow();
        sington.buyOBJ.GetComponent<UITween>().SetShow();
        sington.watchOBJ.GetComponent<UITween>().SetShow();
        sington.transform.parent = FinalPosition.GetFWindow();
        sington.transform.localScale = Vector3.one;
        sington.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        sington.info.text = info;

        if (itemtext != string.Empty) {
            sington.itembuyText.text = itemtext;
        } else {
            // Without an item price, the whole price group is hidden and the watch button is
            // centred horizontally by setting its local x to 0.
            sington.itembuyText.transform.parent.gameObject.SetActive(false);
            var watchPosition = sington.watchOBJ.transform.localPosition;
            sington.watchOBJ.transform.localPosition = new Vector3(0, watchPosition.y, watchPosition.z);
        }
        sington.messTarget = target;
        // The buy callback is stored in messFunction, which is the field OnYes sends.
        sington.messFunction = buyFunction;
        sington.watchadFunction = watchadFunction;
        sington.backcall = backcall;
        // Only the buy and watch buttons remain. istip is not set here, so PlayButton2 follows the
        // prefab's value.
        sington.yes.SetActive(false);
        sington.no.SetActive(false);
        sington.ok.SetActive(false);
        sington.CheckSpecialInfoType(info);
        sington.bgImage.Show();
        sington.PlayButton();
        sington.PlayButton2();
    }
    [System.Serializable]
    public class SpecialTypePanel {
        public bool hideComanageMessageText;
        public List<string> keyWords = new List<string>();
        public List<GameObject> items = new List<GameObject>();

        /// <summary>
        /// Every keyword must occur in the message, compared in upper case. For example, the
        /// keywords CASH and BUY match notenoughMoney because its upper-cased text contains both,
        /// but adding INTERNET makes the match fail.
        /// </summary>
        public bool CheckMatchKeyWords(string message) {
            //如何是空集合，避免影响下一个框框的触发。
            if (keyWords.Count == 0) {
                return false;
            }
            message = message.ToUpper();
            for (int i = 0; i < keyWords.Count; i++) {
                if (!message.Contains(keyWords[i].ToUpper())) {
                    return false;
                }
            }
            return true;
        }
    }
}
