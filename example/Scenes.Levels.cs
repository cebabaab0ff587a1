// Levels and modes: the star count on Cover's free-mode button, the Garage's level select, and the "ingame"
// scene's level (LevelCreator with its LevelMap and area prefabs), free-mode park spots, the ride trigger and the level rule.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildCoverArea(Transform canvas)
    {
        FreeLevelInfo info = Add<FreeLevelInfo>("Stars", canvas.Find("FreeButton"));
        info.freeInfo = info.gameObject.AddComponent<Text>();
    }

    static partial void BuildGarageLevels(Transform canvas)
    {
        GameObject panel = Go("LevelSelect", canvas, false);
        LevelSelect select = panel.AddComponent<LevelSelect>();
        select.pageSelect = Add<SelectType1>("Pages", panel.transform);
        select.maker = panel.AddComponent<LevelListMaker>();
        select.maker.pageSelect = select.pageSelect;
        Btn("Prev", panel.transform, () => select.pageSelect.PageStep(-1));
        Btn("Next", panel.transform, () => select.pageSelect.PageStep(1));
        Btn("Back", panel.transform, select.Back);
        Btn("Levels", canvas, () => panel.SetActive(true));
    }

    static partial void BuildIngameLevel(Transform world, Transform canvas, CarParkGameRule rule)
    {
        // The map: points along a road, and the markers' prefabs.
        LevelMap map = Add<LevelMap>("LevelMap", world);
        map.transform.position = new Vector3(-600, 0, 0);
        for (int i = 0; i < 8; i++)
        {
            MotorMissionPoint point = Add<MotorMissionPoint>("Point" + i, map.transform);
            point.transform.localPosition = new Vector3(0, 0, -40 * i);
            map.motorMissionPointList.Add(point);
        }
        map.finalPointPrefab = (GameObject)Resources.Load("Level/FinalPoint");
        map.motorGetOnAreaPrefab = (GameObject)Resources.Load("Level/GetOnArea");
        map.motorGetOffAreaPrefab = (GameObject)Resources.Load("Level/GetOffArea");
        map.carStartPointPrefab = (GameObject)Resources.Load("Level/CarStart");

        // The level as the editor's commands left it: start, two get-on/get-off pairs, final point.
        LevelCreator creator = Add<LevelCreator>("LevelCreator", world);
        creator.currentLevelMap = map;
        creator.maxDistanceFarFromStartPoint = 400;
        creator.startPoint = LevelPoint<CarSpawnPoint>(creator, 0, map.carStartPointPrefab, true, "CarStart").gameObject;
        for (int i = 1; i <= 2; i++)
        {
            creator.motorGetOnAreaList.Add(LevelPoint<ParkingGetOnArea>(creator, 2 * i - 1, map.motorGetOnAreaPrefab, false, "GetOnMission" + i));
            creator.motorGetOffAreaList.Add(LevelPoint<ParkingGetOffArea>(creator, 2 * i, map.motorGetOffAreaPrefab, false, "GetOffMission" + i));
        }
        creator.finalPoint = LevelPoint<Transform>(creator, 5, map.finalPointPrefab, true, "FinalPoint").gameObject;

        // Free mode's park spots.
        for (int i = 1; i <= 2; i++)
        {
            FreeModeLevel spot = Add<FreeModeLevel>("ParkSpot" + i, world);
            spot.transform.position = new Vector3(-560, 0, 80 * i);
            spot.parkItems = new List<GameObject> { (GameObject)Resources.Load("Level/ParkCone"), (GameObject)Resources.Load("Level/ParkBarrier") };
            spot.parkCar = (GameObject)Resources.Load("Level/ParkCar");
        }

        // V and C get the rider on and off the bike; V only while the rider (a body of its own) stands in the trigger at the
        // spot beside the bike where C puts it.
        GameObject bike = rule.userCar.gameObject;
        bike.AddComponent<VehicleController>().isCanUse = true;
        GoUpTriger goUp = Add<GoUpTriger>("GoUpTriger", bike.transform);
        goUp.car = bike;
        SphereCollider zone = goUp.gameObject.AddComponent<SphereCollider>();
        zone.isTrigger = true;
        zone.center = new Vector3(-1, 0, 0);
        zone.radius = 0.4f;
        GameObject driver = bike.transform.Find("Driver").gameObject;
        driver.AddComponent<SphereCollider>();
        driver.AddComponent<Rigidbody>();

        CarParkUICtrl ui = canvas.Find("UI").GetComponent<CarParkUICtrl>();
        CarParkLevelRule level = rule.gameObject.AddComponent<CarParkLevelRule>();
        level.ui = ui;
        level.creator = creator;
        ui.skipButton.onClick.AddListener(level.Skip);
        Btn("Next", ui.win.transform, level.Replay);
        Btn("Garage", ui.win.transform, level.BackToGarage);
        Btn("Retry", ui.fail.transform, level.Replay);
        Btn("Garage", ui.fail.transform, level.BackToGarage);
        rule.gameUI.transform.Find("PauseButton").GetComponent<Button>().onClick.AddListener(() => rule.SetPause(true));
        ui.pause.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => rule.SetPause(false));
        ui.freeModePausePanel.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => rule.SetPause(false));
    }

    // A marker made from the map's point as the editor's CreateLevel makes it; its part T is taken while it is still active.
    static T LevelPoint<T>(LevelCreator creator, int index, GameObject prefab, bool parkArea, string name) where T : Component
    {
        GameObject point = creator.CreateMissionPoint(creator.currentLevelMap.motorMissionPointList[index], prefab, parkArea);
        T part = point.GetComponentInChildren<T>();
        point.name = name;
        point.transform.parent = creator.transform;
        return part;
    }
}
