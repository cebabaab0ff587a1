/*
 * Sets up the cover screen. Awake runs ModeInfo's start setup before Start plays the cover tween.
 * The help object is shown only when the isFirstEnterGame pref is nonzero. resetGuide clears both
 * first-entry prefs and starts the guide mode.
 */
using UnityEngine;

public class Cover : MonoBehaviour {
	public GameObject help;
	public ModeSelectBaseButton guideModeButton;
	void Awake(){
		ModeInfo.GetSington ().GameStartSet ();
	}

	void Start () {
		milaTor.Widget.UITween.ShowTween ("Cover");
		if (PlayerPrefs.GetInt ("isFirstEnterGame", 0) == 0) {
			help.SetActive (false);
		} else {
			help.SetActive (true);
		}
	}

	public void resetGuideWidthConfirm(){
		// The last string passes the name of resetGuide below.
		InfoWindowsCtrl.AddInfo (this.gameObject, "Do you want to play guide level?", "resetGuide", false);
	}

	public void resetGuide(){
		PlayerPrefs.SetInt("FirstEnterInGame", 0);
		PlayerPrefs.SetInt ("isFirstEnterGame", 0);
		Main.Sington().isFirstGuide = false;
		guideModeButton.PlayMode ();
	}
}
