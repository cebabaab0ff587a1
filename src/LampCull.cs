/*
 * Enables the projector only while this object's renderer is visible to some camera, starting
 * disabled until the first visibility callback.
 */
using UnityEngine;

public class LampCull : MonoBehaviour {

    public Projector light;
	void Start () {

        light.enabled = false;
	}

    void OnBecameInvisible()
    {
        light.enabled = false;
    }

    void OnBecameVisible()
    {
        light.enabled =true;
    }
}
