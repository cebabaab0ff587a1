/*
 * Plays the "Help" tween every time the object is enabled; OnBack changes to the Cover scene.
 */
using UnityEngine;

public class HelpCtrl : MonoBehaviour {
    
	void OnEnable () {
        milaTor.Widget.UITween.ShowTween("Help");
	}

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }
}
