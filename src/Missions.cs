/*
 * Initialises mission icons and garage missions on start. It also offers two editor menu commands
 * for numbering and ordering mission nodes.
 */
using System.Collections.Generic;
using UnityEngine;

public class Missions : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        MissionControlCenter.single.initMissionIcons();
        MissionControlCenter.single.initgarageMissions();
    }
    [ContextMenu("setMissionId")]
    public void setMissionId () {
		
        // Each id becomes the node's index among its own siblings, across every active
        // MissionBaseNode in the scene.
        MissionBaseNode[] missions = FindObjectsOfType<MissionBaseNode>();
        for (int i = 0; i < missions.Length; i++)
        {
            missions[i].id = missions[i].transform.GetSiblingIndex();
        }
	}

    [ContextMenu("SortByMissionId")]
    public void SortByMissionId()
    {
        List<MissionBaseNode> missionBaseLists = new List<MissionBaseNode>();
        missionBaseLists.AddRange(gameObject.GetComponentsInChildren<MissionBaseNode>());
        missionBaseLists.Sort((a, b) =>
        {
            // Sorts ascending by id: ids 5, 2, 9 end up as siblings 0, 1, 2 in the order 2, 5, 9.
            // Only nodes under this object are reordered.
            return a.id - b.id;

        });

        for (int i = 0; i < missionBaseLists.Count; i++)
        {
            missionBaseLists[i].transform.SetSiblingIndex(i);
                
        }
        
    }
}
