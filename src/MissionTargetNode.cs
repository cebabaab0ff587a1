/*
 * Marks a mission destination. It registers with MissionControlCenter on start. When
 * initMissionTarget is called, it points the GPS and the arrow from the player's car to itself and
 * prepares either a passenger drop-off or a delivery.
 */
using UnityEngine;
using DG.Tweening;

public class MissionTargetNode : EasyPrefabExData
{
    public typeId type;

    [GameDataEditor.ReadOnly]
    public MissionBaseNode missionStart;
    public MissionGiveThing giveThing;
    public GameObject peopleGetOffPoint;
    public GameObject targetMain;
    public string targetName;

    public GameObject light;
    // Use this for initialization
    void Start()
    {
        // The target is registered at start with its main object hidden.
        MissionControlCenter.single.missionTargetList.Add(this);
        targetMain.SetActive(false);
    }

    public override void GetExData()
    {
        base.GetExData();
        // Adds targetName to the exported data after the base entries.
        RegisterValue<string>(targetName, "targetName");
    }

    public void initMissionTarget()
    {

        GpsControlCenter gps = GpsControlCenter.single;
        gps.changeNavigationPoint(missionStart, CarParkGameRule.instanse.userCar.transform, transform);
        gps.currentNavigationPath = missionStart.path;
        gps.changeNavigationMap(MapControlCenter.single.ingameMap);
        CarParkGameRule.instanse.missionArrow.addTarget(transform);

        // People missions show the drop-off point and the light. Other types show giveThing and
        // initialise it.
        if (missionStart.type == typeId.people)
        {

            peopleGetOffPoint.SetActive(true);
            giveThing.gameObject.SetActive(false);
            light.SetActive(true);
        }
        else
        {
            peopleGetOffPoint.SetActive(false);
            giveThing.gameObject.SetActive(true);
            giveThing.initGiveThing();
        }
    }

    public void setMissionType(typeId type)
    {
        this.type = type;

    }
}
