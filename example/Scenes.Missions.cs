// The "ingame" scene's mission system: the job centre and its spawn points, the jobs with their areas and
// targets, the ad, garage and oil stations, the phone with its map, the GPS, the mission arrow and the guide.
using System;
using System.Collections.Generic;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildIngameMissions(Transform world, Transform canvas, CarParkGameRule rule)
    {
        // The bike's job parts: the rider, the bag, the passenger seat and the trigger the job areas look for.
        GameObject bike = rule.userCar.gameObject;
        GameObject carTrigger = Go("CarMainTrigger", bike.transform);
        // The tag is set on this child object, not on the bike itself, so only this trigger
        // collider carries "Player".
        carTrigger.tag = "Player";
        carTrigger.AddComponent<BoxCollider>().isTrigger = true;
        rule.userCarDriverAnimator = bike.AddComponent<MotorDriverAnimator>();
        // BuildIngameLevel looks up "Driver" under the same bike and uses its gameObject, so this
        // object must exist, under that name, by the time that builder runs. It sits 1 unit above
        // the bike's origin.
        GameObject driver = Go("Driver", bike.transform);
        driver.transform.localPosition = new Vector3(0, 1, 0);
        rule.userCarDriverAnimator.driver = driver;
        rule.userCarDriverAnimator.driverGetOnControl = driver.AddComponent<DriverGetOnControl>();
        // GuyControl goes on the same driver object and is linked into the get-on control it was
        // just given.
        rule.userCarDriverAnimator.driverGetOnControl.guyControl = driver.AddComponent<GuyControl>();
        rule.userPartyBus = bike.AddComponent<PartyBus>();
        rule.userPartyBus.bagloader = Add<BagLoader>("Bag", bike.transform);
        rule.userPartyBus.passagerSeat = Add<PassagerLoader>("Seat", bike.transform);

        // What the scene refers to as prefabs: a person, and a bag, a parcel and an icon per job type (lists indexed by typeId).
        Transform prefabs = Go("MissionPrefabs", null, false).transform;
        GameObject people = Go("People", prefabs);
        people.AddComponent<PassagerSoundEffectTrigger>().greetSound = "Hello";
        people.AddComponent<PasserFinalIK>().hand = Go("Hand", people.transform).transform;
        rule.userPartyBus.passagerSeat.peoplePrefabs.Add(people);
        List<Item> items = new List<Item>();
        List<Sprite> icons = new List<Sprite>();
        // Enum.GetValues returns the values ordered by their numeric value, and each value adds
        // one bag, one parcel and one icon. The three lists therefore line up entry for entry.
        foreach (typeId type in Enum.GetValues(typeof(typeId)))
        {
            rule.userPartyBus.bagloader.bagPrefabs.Add(Go(type + "Bag", prefabs));
            items.Add(Add<Item>(type + "Parcel", prefabs));
            icons.Add(new Sprite { name = type + "Icon" });
        }

        MissionControlCenter center = Add<MissionControlCenter>("MissionControlCenter", world);
        center.missionTargetList = new List<MissionTargetNode>();
        center.missionIconList = icons;
        center.perSendMessageTime = 20;
        center.garageMissionStartLmitCount = 2;
        center.spawnPoints = Go("SpawnPoints", world);
        // One spawn point is at the origin, near the town jobs at ±30. The other is at x 1500,
        // where the cinema (1500), the garage (1540) and the gas station (1460) stand.
        foreach (Vector3 point in new[] { Vector3.zero, new Vector3(1500, 0, 0) })
        {
            // The name is read from the list's count before the spawn is added, so the points are
            // named SpawnPoint0 and SpawnPoint1.
            CarSpawnPoint spawn = Add<CarSpawnPoint>("SpawnPoint" + center.carSpawnPointList.Count, center.spawnPoints.transform);
            spawn.transform.position = point;
            center.carSpawnPointList.Add(spawn);
        }

        GpsControlCenter gps = Add<GpsControlCenter>("Gps", world);
        rule.missionArrow = Add<MissionArrow>("MissionArrow", world);
        rule.missionArrow.target = bike.transform;
        rule.missionArrow.gpsSystem = gps.gameObject.AddComponent<GpsSystem>();
        MapControlCenter map = Add<MapControlCenter>("MapControlCenter", world);
        // The mini map on the HUD and the phone's map below come from the same helper, each with a
        // Content child and a scale of 0.1.
        map.ingameMap = MissionMap("MiniMap", rule.gameUI.transform);

        // The phone: the HUD icon opens it; its screen lists the offers and takes, deletes and gives up jobs.
        MissionMobileSystem phone = Add<MissionMobileSystem>("Phone", canvas);
        // The screen's tween is registered under "MissionPanel", the name that the Go and Close
        // buttons pass to HideTween. The screen starts inactive.
        GameObject screen = Tween("Screen", phone.transform, "MissionPanel", false);
        phone.missionListParent = Add<HorizontalLayoutGroup>("List", screen.transform).transform;
        phone.missionInfo = Txt("Info", screen.transform);
        phone.missionDistance = Txt("Distance", screen.transform);
        phone.missionReward = Txt("Reward", screen.transform);
        phone.receiveBtn = Btn("Receive", screen.transform, phone.getMission);
        phone.deleteBtn = Btn("Delete", screen.transform, phone.deleteMission);
        phone.giveUpButton = Btn("GiveUp", screen.transform, phone.giveUpMission);
        phone.goBtn = Btn("Go", screen.transform, () => UITween.HideTween("MissionPanel", true)).transform;
        Btn("Close", screen.transform, () => UITween.HideTween("MissionPanel", true));
        map.mobileMap = MissionMap("Map", screen.transform);
        phone.missionBtnPrefab = (GameObject)Resources.Load("MissionButton");
        phone.specialMissionBtnPrefab = (GameObject)Resources.Load("SpecialMissionButton");
        phone.peopleNames.AddRange(new[] { "Anna", "Ben", "Carla", "David", "Emma", "Felix" });
        MobileIcon icon = Add<MobileIcon>("Mobile", rule.gameUI.transform);
        icon.missionIcon = Add<Image>("MissionIcon", icon.transform);
        icon.missionInfo = Txt("MissionInfo", icon.transform);
        // The screen is activated before Show is called on its UITween, because it was built
        // inactive.
        icon.gameObject.AddComponent<Button>().onClick.AddListener(() => { screen.SetActive(true); screen.GetComponent<UITween>().Show(); });
        phone.mobileIcon = icon;

        // The jobs, each with its start point, pickup counter, area and map marker; ids are their sibling indices.
        Transform missions = Add<Missions>("Missions", world).transform;
        // The job markers go into the phone map's content, not into the mini map.
        Transform marks = map.mobileMap.mapContent;
        // The pizzeria node is kept because the guide below takes it as its mission.
        MissionBaseNode pizzeria = MissionJob<MissionBaseNode>(missions, "Pizzeria", typeId.pisa, MissionGrade.low, new Vector3(0, 0, 30), 1000, items, marks);
        pizzeria.mobileInfo = "pizza";
        MissionJob<MissionBaseNode>(missions, "PostOffice", typeId.post, MissionGrade.low, new Vector3(30, 0, 0), 1000, items, marks).mobileInfo = "letters";
        MissionJob<PeopleMission>(missions, "BusStop", typeId.people, MissionGrade.low, new Vector3(-30, 0, 0), 1000, items, marks);
        WatchAdMission cinema = MissionJob<WatchAdMission>(missions, "Cinema", typeId.movie, MissionGrade.high, new Vector3(1500, 0, 40), 200, items, marks);
        cinema.missionReward = center.missionSpecialReward;
        // Each station behaviour is added to its job's start-trigger object, and its station
        // screen is built by MissionStation.
        WatchADBehavior watchAD = cinema.trigger.gameObject.AddComponent<WatchADBehavior>();
        cinema.watchADUI = MissionStation(cinema, watchAD, "WatchAD", watchAD.WatchAD);
        GoGarageMission garage = MissionJob<GoGarageMission>(missions, "Garage", typeId.garage, MissionGrade.medium, new Vector3(1540, 0, 0), 200, items, marks);
        GoGarageBehavior goGarage = garage.trigger.gameObject.AddComponent<GoGarageBehavior>();
        garage.goGarageUI = MissionStation(garage, goGarage, "GoGarage", goGarage.GoGarage);
        BuyOilMission oil = MissionJob<BuyOilMission>(missions, "GasStation", typeId.oil, MissionGrade.medium, new Vector3(1460, 0, 0), 200, items, marks);
        BuyOilBehavior buyOil = oil.trigger.gameObject.AddComponent<BuyOilBehavior>();
        oil.buyOilUI = MissionStation(oil, buyOil, "BuyOil", buyOil.BuyOil);

        Transform targets = Go("Targets", world).transform;
        MissionTarget(targets, "GreenStreet", new Vector3(0, 0, -300), people);
        MissionTarget(targets, "OakAvenue", new Vector3(300, 0, 300), people);

        // The guide of a first entry: its job is the pizzeria's, to GreenStreet.
        GuideSystem guide = Add<GuideSystem>("Guide", canvas);
        // The guide's hand step is created inactive.
        guide.CurrentGuide = Add<GuideStep>("Hand", guide.transform, false);
        guide.guideMission = pizzeria;
        guide.guideTargetName = "GreenStreet";
        icon.guideSystem = guide;
    }

    /// <summary>
    /// The footprint is size by size with a fixed height of 10, so a size of 6 gives a 6×10×6 box.
    /// </summary>
    static BoxCollider MissionBox(GameObject go, float size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(size, 10, size);
        return box;
    }

    static MissionMiniMap MissionMap(string name, Transform parent)
    {
        MissionMiniMap map = Add<MissionMiniMap>(name, parent);
        map.mapContent = Go("Content", map.transform).transform;
        map.mapScale = 0.1f;
        return map;
    }

    static T MissionJob<T>(Transform parent, string name, typeId type, MissionGrade grade, Vector3 position, float area, List<Item> items, Transform marks) where T : MissionBaseNode
    {
        T job = Add<T>(name, parent);
        job.transform.position = position;
        job.missionName = name;
        // Read right after the job is added, so a job added as the last child gets its sibling
        // index: Pizzeria 0, PostOffice 1, BusStop 2, Cinema 3, Garage 4, GasStation 5.
        job.id = parent.childCount - 1;
        job.type = type;
        job.missionGrade = grade;
        job.trigger = Add<MissionStartTrigger>("Start", job.transform);
        job.trigger.missionNode = job;
        // The start trigger is always 6 wide. The area below takes the caller's size: 1000 for the
        // three town jobs and 200 for the three stations.
        MissionBox(job.trigger.gameObject, 6);
        job.missionGetThing = Add<MissionGetThing>("GetThing", job.transform);
        job.missionGetThing.itemLoader = Add<ItemsLoader>("Counter", job.missionGetThing.transform);
        // Each job gets its own list object, so changes to one job's list do not reach another's.
        // The Item parcels in the lists are the same objects for every job.
        job.missionGetThing.itemLoader.items = new List<Item>(items);
        job.missionGetThing.animationPeoplePosition = Go("PeoplePoint", job.missionGetThing.transform).transform;
        job.missionGetThing.animationPeoplePosition.localPosition = new Vector3(3, 0, 0);
        MissionTrigger trigger = Add<MissionTrigger>("Area", job.transform);
        trigger.missionNode = job;
        MissionBox(trigger.gameObject, area);
        job.mappingMapPoint = Add<MapPoint>(name, marks, false);
        // World x and z become map x and y, scaled by 0.1 to match the maps' mapScale. The cinema
        // at (1500, 0, 40) lands at (150, 4, 0).
        job.mappingMapPoint.transform.localPosition = new Vector3(position.x, position.z, 0) * 0.1f;
        job.mappingMapPoint.receivedMark = Go("Received", job.mappingMapPoint.transform, false);
        return job;
    }

    // A station's turning sign, the car's place, and its 3D menu (inactive screen) with its action and a way back.
    static GameObject MissionStation(StationMission station, StationBehavior behavior, string action, UnityAction onAction)
    {
        station.rotateItem = Add<RotateItem>("Item", Go("Sign", station.transform).transform);
        station.carPoint = Go("CarPoint", station.transform).transform;
        // The screen and the Buttons under it both start inactive. The screen is returned so the
        // caller can store it on its job.
        GameObject screen = Go("Screen", station.transform, false);
        behavior.leve3dUI = screen.AddComponent<Level3DUI>();
        behavior.leve3dUI.buttons = Go("Buttons", screen.transform, false);
        Btn(action, behavior.leve3dUI.buttons.transform, onAction);
        // Back goes next to the station's own action button, under the same Buttons parent.
        Btn("Back", behavior.leve3dUI.buttons.transform, behavior.BackToDrive);
        return screen;
    }

    /// <summary>
    /// A target gets three triggers: a 6-wide one to hand over parcels, a 6-wide one where
    /// passengers get off, and a 40-wide area around both.
    /// </summary>
    static MissionTargetNode MissionTarget(Transform parent, string name, Vector3 position, GameObject people)
    {
        MissionTargetNode target = Add<MissionTargetNode>(name, parent);
        target.transform.position = position;
        target.targetName = name;
        target.targetMain = Go("Main", target.transform);
        MissionGiveThing give = Add<MissionGiveThing>("GiveThing", target.targetMain.transform);
        MissionBox(give.gameObject, 6);
        give.peopleLoader = Add<PassagerLoader>("Receiver", give.transform);
        // The receiver stands 3 units out along local x, and the driver's stand point is at 2,
        // between the receiver and the centre.
        give.peopleLoader.transform.localPosition = new Vector3(3, 0, 0);
        give.peopleLoader.peoplePrefabs.Add(people);
        give.driverStandPoint = Go("Stand", give.transform).transform;
        give.driverStandPoint.localPosition = new Vector3(2, 0, 0);
        give.light = Go("Light", give.transform);
        target.giveThing = give;
        PeopleGetOffPoint getOff = Add<PeopleGetOffPoint>("GetOff", target.targetMain.transform);
        getOff.target = target;
        MissionBox(getOff.gameObject, 6);
        target.peopleGetOffPoint = getOff.gameObject;
        target.light = Go("Light", target.targetMain.transform, false);
        MissionTargetTrigger area = Add<MissionTargetTrigger>("Area", target.transform);
        area.target = target;
        MissionBox(area.gameObject, 40);
        return target;
    }
}
