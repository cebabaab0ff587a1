/*
 * Builds and runs a level's mission areas. Context-menu commands place a car start, a final point
 * and missionCount pairs of get-on and get-off areas on points from currentLevelMap, each point
 * used at most once. At runtime, index i of the get-on list pairs with index i of the get-off
 * list. Areas are shown and hidden through their parent GameObject, while the component's enabled
 * flag marks which areas are live. Free mode makes one random pair live after each drop-off.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;

public class LevelCreator : MonoBehaviour
{
    public GameObject finalPoint;
    public GameObject startPoint;

    public LevelMap currentLevelMap;
    public float maxDistanceFarFromStartPoint;

    public ParkingGetOnArea freemodeGetOnArea;
    public ParkingGetOffArea freemodeGetOffArea;

    public int missionCount = 4;

    public List<ParkingGetOnArea> motorGetOnAreaList = new List<ParkingGetOnArea>();
    public List<ParkingGetOffArea> motorGetOffAreaList = new List<ParkingGetOffArea>();

    public List<MotorMissionPoint> tempAvailableMission = new List<MotorMissionPoint>();

    public List<MotorMissionPoint> availableMissionList = new List<MotorMissionPoint>();
    public List<MotorMissionPoint> allMissionList = new List<MotorMissionPoint>();

    /// <summary>
    /// Rebuilds both area lists from the children and looks up a child named FinalPoint only when
    /// finalPoint is unset.
    /// </summary>
    [ContextMenu("重新获取节点信息")]
    public void GetLevelInfo()
    {
        // Clearing first stops repeated runs from adding duplicate entries.
        motorGetOnAreaList.Clear();
        motorGetOffAreaList.Clear();

        motorGetOnAreaList.AddRange(GetComponentsInChildren<ParkingGetOnArea>());
        motorGetOffAreaList.AddRange(GetComponentsInChildren<ParkingGetOffArea>());

        if (finalPoint == null && transform.FindChild("FinalPoint"))
        {
            finalPoint = transform.FindChild("FinalPoint").gameObject;
        }

    }

    void Start()
    {
        // The inspector value of missionCount is replaced by the number of get-off areas found.
        missionCount = motorGetOffAreaList.Count;
        if (CarParkGameRule.instanse.isInFreeMode)
        {
        }
        else
        {
            // In normal mode only the get-off areas start hidden; get-on areas keep their current
            // state.
            HideAllGetOffArea();
        }
    }

    void Update()
    {
    }
    [ContextMenu("CreateLevel")]
    void CreateLevel()
    {
        ClearLevel();
        CreateCarStart();
        CreateMissionPointAndFinalPoint();
    }

    [ContextMenu("CreateMissionPointAndFinalPoint")]
    void CreateMissionPointAndFinalPoint()
    {
        ClearMissionPointsAndFinalPoint();

        MotorMissionPoint selectedPoint = null;
        // Points are limited to maxDistanceFarFromStartPoint from the start point.
        availableMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorMissionPointList, startPoint.transform, maxDistanceFarFromStartPoint, 3);
        tempAvailableMission.Clear();
        tempAvailableMission.AddRange(availableMissionList);

        // One final point plus a get-on and a get-off per mission are needed, so missionCount 4
        // needs at least 9 points. On failure the old points are already cleared and nothing new
        // is placed.
        if (availableMissionList.Count < missionCount * 2 + 1)
        {
            Debug.LogError("Error Not Enough MissionPoints");
            return;
        }

        // The range's upper bound is exclusive, and the modulo folds the draw back into range:
        // with 9 points, 0 to 899 mod 9 gives an index from 0 to 8.
        selectedPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
        finalPoint = CreateMissionPoint(selectedPoint, currentLevelMap.finalPointPrefab, true);

        finalPoint.transform.parent = transform;

        // Removing each chosen point keeps any two created objects from sharing a point.
        availableMissionList.Remove(selectedPoint);

        for (int i = 0; i < missionCount; i++)
        {
            selectedPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
            GameObject getonObj = CreateMissionPoint(selectedPoint, currentLevelMap.motorGetOnAreaPrefab, false);
            // The get-on and get-off areas are appended in the same iteration, so equal indices
            // form a pair, which MotorBikeEndGetOn relies on.
            motorGetOnAreaList.Add(getonObj.GetComponentInChildren<ParkingGetOnArea>());
            getonObj.transform.parent = transform;
            getonObj.name = "GetOnMission" + (i + 1).ToString();
            availableMissionList.Remove(selectedPoint);

            selectedPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
            GameObject getoffobj = CreateMissionPoint(selectedPoint, currentLevelMap.motorGetOffAreaPrefab, false);
            motorGetOffAreaList.Add(getoffobj.GetComponentInChildren<ParkingGetOffArea>());
            getoffobj.transform.parent = transform;
            getoffobj.name = "GetOffMission" + (i + 1).ToString();
            availableMissionList.Remove(selectedPoint);
        }

    }

    [ContextMenu("CreateCarStart")]
    void CreateCarStart()
    {
        // A null transform, an unlimited distance and a last argument of 0 are passed here, unlike
        // the start-relative call used for missions.
        allMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorMissionPointList, null, float.MaxValue, 0);
        availableMissionList = new List<MotorMissionPoint>();
        availableMissionList.AddRange(allMissionList);
        // An empty point list makes the modulo divide by zero and throw.
        MotorMissionPoint selectedPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
        startPoint = CreateMissionPoint(selectedPoint, currentLevelMap.carStartPointPrefab, true);
        startPoint.transform.parent = transform;
    }

    [ContextMenu("ClearLevel")]
    void ClearLevel()
    {
        if (startPoint != null)
        {
            ExtensityMethod.DestroyObject(startPoint);
        }

        ClearMissionPointsAndFinalPoint();
    }

    void ClearMissionPointsAndFinalPoint()
    {
        if (finalPoint != null)
        {
            ExtensityMethod.DestroyObject(finalPoint);
        }

        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            if (motorGetOffAreaList[i] != null)
            {
                // The area component sits in a child of the created prefab, so its parent object
                // is the one destroyed.
                ExtensityMethod.DestroyObject(motorGetOffAreaList[i].transform.parent.gameObject);
            }
        }

        ExtensityMethod.ClearNullItem<ParkingGetOffArea>(ref motorGetOffAreaList);

        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            if (motorGetOnAreaList[i] != null)
            {
                ExtensityMethod.DestroyObject(motorGetOnAreaList[i].transform.parent.gameObject);
            }
        }

        ExtensityMethod.ClearNullItem<ParkingGetOnArea>(ref motorGetOnAreaList);
    }

    public GameObject CreateMissionPoint(MotorMissionPoint targetPoint, GameObject targetPrefab, bool useParkAreaPosition)
    {
        GameObject instance = null;

        // instance is always null at this point, so every call instantiates a new copy of the
        // prefab.
        if (instance == null)
        {
            instance = Instantiate(targetPrefab);
        }

        instance.transform.rotation = targetPoint.transform.rotation;

        // Start and final points are moved to the park-area position derived by the level map;
        // mission areas use the raw point position.
        if (useParkAreaPosition)
        {
            instance.transform.position = currentLevelMap.MissionPointPositionToParkAreaPosition(targetPoint);
        }
        else
        {
            instance.transform.position = targetPoint.transform.position;
        }

        return instance;
    }

    /// <summary>
    /// After a drop-off all areas are hidden, a new random pair is picked in free mode, and then
    /// only get-on areas whose component is enabled are shown again.
    /// </summary>
    public void MotorBikeEndGetOff()
    {
        HideAllGetOffArea();
        HideAllGetOnArea();
        if (CarParkGameRule.instanse.isInFreeMode)
        {
            randomGetArea();
        }
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            if (motorGetOnAreaList[i].enabled)
                motorGetOnAreaList[i].transform.parent.gameObject.SetActive(true);
        }

    }

    public void MotorBikeEndGetOn(ParkingGetOnArea getOnArea)
    {
        HideAllGetOnArea();

        // The loop runs over the get-off count but indexes the get-on list with the same i, so
        // both lists must be at least that long and index-aligned.
        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            if (motorGetOnAreaList[i] == getOnArea)
            {
                motorGetOffAreaList[i].transform.parent.gameObject.SetActive(true);
                if (CarParkGameRule.instanse.isInFreeMode)
                {
                    motorGetOffAreaList[i].enabled = true;
                }
            }
            else if (motorGetOffAreaList[i].enabled || motorGetOffAreaList[i].transform.parent.gameObject.activeSelf)
            {
                motorGetOffAreaList[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void HideAllGetOnArea()
    {
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            // Only areas that are currently active are deactivated.
            if (motorGetOnAreaList[i].transform.parent.gameObject.activeSelf)
            {
                motorGetOnAreaList[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void HideAllGetOffArea()
    {
        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            if (motorGetOffAreaList[i].transform.parent.gameObject.activeSelf)
            {
                motorGetOffAreaList[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// All components are disabled so that free mode starts with no live areas until randomGetArea
    /// enables one pair.
    /// </summary>
    public void initFreeMode()
    {
        for (int i = 0; i < motorGetOnAreaList.Count; i++)
        {
            motorGetOnAreaList[i].enabled = false;
        }
        for (int i = 0; i < motorGetOffAreaList.Count; i++)
        {
            motorGetOffAreaList[i].enabled = false;
        }
    }

    public void randomGetArea()
    {
        missionCount = motorGetOffAreaList.Count;
        // Both indices are drawn from the get-off count.
        int selectGetOn = Random.Range(0, missionCount);
        int selectGetOff = Random.Range(0, missionCount);

        if (freemodeGetOnArea != null)
        {
            // The previous pick is switched off, so only the new pair stays enabled.
            freemodeGetOnArea.enabled = false;
        }
        if (freemodeGetOffArea != null)
        {
            freemodeGetOffArea.enabled = false;
        }

        // The two picks are independent, so the live pair need not share an index as in normal
        // mode; with 4 get-off areas each index is 0 to 3.
        freemodeGetOnArea = motorGetOnAreaList[selectGetOn];
        freemodeGetOffArea = motorGetOffAreaList[selectGetOff];
        freemodeGetOnArea.enabled = true;
        freemodeGetOffArea.enabled = true;
    }
}
