/*
 * Takes its target out of MissionControlCenter's target list while the car's trigger is inside,
 * and puts it back on exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionTargetTrigger : MonoBehaviour
{
    public MissionTargetNode target;
	// Use this for initialization
	void Start () {
		
	}

    /// <summary>
    /// The car is matched by the object name "CarMainTrigger", not by tag.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.name == "CarMainTrigger")
        {
            MissionControlCenter.single.missionTargetList.Remove(target);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.name == "CarMainTrigger")
        {
            MissionControlCenter.single.missionTargetList.Add(target);
        }
    }
}
