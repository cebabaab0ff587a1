/*
 * Half a second after Start, the LoadAd method compares the name of the scene left last with each
 * entry of loadAdSceneNames.
 */
using UnityEngine;

public class LoadAD : MonoBehaviour {

    public string [] loadAdSceneNames;
	// Use this for initialization
	void Start () {

        // Invoke finds the method by this string, so the string must match the method name LoadAd.
        Invoke("LoadAd",0.5f);
	}

    void LoadAd()
    {
        for (int i = 0; i < loadAdSceneNames.Length; i++)
        {
            if (ChangeScene.lastSceneName == loadAdSceneNames[i])
            {
            }
        }
    }
}
