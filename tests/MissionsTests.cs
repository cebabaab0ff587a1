/*
 * Exercises the delivery jobs of the ingame scene: the guide's fixed first job, timed phone
 * offers, and taking a job on the phone or by driving into its start point. It also covers
 * carrying a parcel or passenger to a target, payment, giving up, station menus, job areas, the
 * spawn point and the route arrow. Every test starts through Load, which sets the mode and the
 * PlayerPrefs keys the scene reads, then moves the bike by teleporting it and running time. The
 * static properties read the live singletons on each use, so they always see the current scene
 * load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionsTests : TestBase
{
    static MissionControlCenter Center => MissionControlCenter.single;
    static MissionMobileSystem Phone => Center.mobileSystem;
    static MissionBaseNode Job(string name) => Find<MissionBaseNode>("World/Missions/" + name);
    static int Money => Main.Sington().nowCoins;

    // firstEnter 0 runs the guide (its one offer: Pizzeria to GreenStreet, reward 3500); 1 runs the timed offers.
    static void Load(int firstEnter, int spawn = 0, bool levelMode = false)
    {
        // The prefs are written before LoadScene because the scene reads them as it starts, for
        // example the spawn index that places the bike. Two steps follow before a test asserts.
        ModeInfo.GetSington().IsInLevelMode = levelMode;
        PlayerPrefs.SetInt("FirstEnterInGame", firstEnter);
        PlayerPrefs.SetInt("CarSpawnPointIndex", spawn);
        SceneManager.LoadScene("ingame");
        EngineHost.Step();
        EngineHost.Step();
    }

    /// <summary>
    /// Click must report success, so tapping a hidden or missing control fails at this line rather
    /// than later.
    /// </summary>
    static void Tap(string path) { Assert.True(EngineHost.Click(Find(path))); EngineHost.Step(); }
    /// <summary>
    /// Opens the phone and taps the list button bound to the named job; First throws if that job is
    /// not on the phone.
    /// </summary>
    static void TapJob(string name) { Tap("Canvas/HUD/Mobile"); Assert.True(EngineHost.Click(Phone.mobileButtons.First(b => b.missionNode == Job(name)).gameObject)); EngineHost.Step(); }
    /// <summary>
    /// Teleports the bike and then runs time, 0.1 s by default; longer waits cover the loading and
    /// payment sequences.
    /// </summary>
    static void Move(float x, float z, float seconds = 0.1f) { Find("World/Bike").transform.position = new Vector3(x, 0, z); EngineHost.Run(seconds); }

    static void ReceiveOnPhone() { Tap("Canvas/HUD/Mobile"); Tap("Canvas/Phone/Screen/Receive"); }

    [Fact]
    public void TimedOffersPutJobsOfTheAreaOnThePhone()
    {
        // With timed offers, one job is on the phone at first, with its button bound to it, its
        // caller one of the listed names and its map point shown. 20 s later a second, different
        // job is added.
        Load(1);
        Assert.Single(Phone.mobileMissions);
        MissionBaseNode first = Phone.mobileMissions[0];
        Assert.Equal(first, Phone.mobileButtons[0].missionNode);
        Assert.Contains(first.mobileName, "Anna Ben Carla David Emma Felix".Split(' '));
        Assert.True(first.mappingMapPoint.gameObject.activeSelf);
        EngineHost.Run(20);
        Assert.Equal(2, Phone.mobileMissions.Count);
        Assert.NotEqual(first, Phone.mobileMissions[1]);
    }

    [Fact]
    public void GarageWaitsForOtherOffersAndAdForAReadyAd()
    {
        RewardedAdNetwork.IsReady = false;
        Load(1, 1);
        // No ad is ready and the garage limit is lowered to 1. After 100 s the offer list holds
        // GasStation then Garage and nothing else; once an ad is ready, the Cinema job worth 7000
        // is offered within 20 s.
        Center.garageMissionStartLmitCount = 1;
        EngineHost.Run(100);
        Assert.Equal(new[] { "GasStation", "Garage" }, Center.mobileMissionList.Select(m => m.missionName).ToList());
        RewardedAdNetwork.IsReady = true;
        EngineHost.Run(20);
        Assert.Contains(Job("Cinema"), Phone.mobileMissions);
        Assert.Equal(7000, Job("Cinema").missionReward);
    }

    [Fact]
    public void ReceivingOnThePhoneSetsRouteArrowAndPhone()
    {
        // In the guide the phone holds Pizzeria. Receive makes it the current job, puts its path
        // on the phone map's GPS and the arrow on it, hides the Garage station and shows delivery
        // text with a GiveUp button.
        Load(0);
        ReceiveOnPhone();
        MissionBaseNode pizzeria = Job("Pizzeria");
        Assert.Equal(pizzeria, Center.currentMission);
        Assert.True(pizzeria.isReceived && Center.doingMisson);
        Assert.Equal(pizzeria.path, GpsControlCenter.single.currentNavigationPath);
        Assert.Equal(MapControlCenter.single.mobileMap, GpsControlCenter.single.navigationMap);
        Assert.Equal(pizzeria.transform, CarParkGameRule.instanse.missionArrow.lookTarget);
        Assert.False(Find("World/Missions/Garage").activeSelf);
        Assert.StartsWith("Please deliver the pizza to ", Find<UnityEngine.UI.Text>("Canvas/Phone/Screen/Info").text);
        Assert.True(Find("Canvas/Phone/Screen/GiveUp").activeSelf);
        Assert.True(pizzeria.mappingMapPoint.receivedMark.activeSelf);
    }

    [Fact]
    public void DrivingIntoTheStartPointTakesTheJobAndLoadsTheParcel()
    {
        // Driving to (0, 30) takes the guide job without the phone. Bike control and HUD are off
        // at first; after 4 s the pizza bag is on the bag loader, the rider is back at (0, 1, 0),
        // control and HUD return, the camera is Camera1 and a receiver waits at GreenStreet.
        Load(0);
        Move(0, 30, 0.3f);
        Assert.Equal(Job("Pizzeria"), Center.currentMission);
        Assert.False(CarParkGameRule.instanse.userCar.canControl);
        Assert.False(Find("Canvas/HUD").activeSelf);
        EngineHost.Run(4);
        BagLoader bag = CarParkGameRule.instanse.userPartyBus.bagloader;
        Assert.Equal("pisaBag(Clone)", bag.bag.name);
        Assert.Equal(bag.transform, Job("Pizzeria").missionGetThing.item.transform.parent);
        Assert.Equal(new Vector3(0, 1, 0), Find("World/Bike/Driver").transform.localPosition);
        Assert.True(CarParkGameRule.instanse.userCar.canControl);
        Assert.True(Find("Canvas/HUD").activeSelf);
        Assert.Equal("Camera1", CarParkGameRule.instanse.followCamera.currentCamera);
        Assert.NotNull(Find("World/Targets/GreenStreet/Main/GiveThing/Receiver/People(Clone)"));
    }

    [Fact]
    public void DeliveryPaysCompletesAndOffersAnAdEveryFourthJob()
    {
        // A stored count of 3 makes this delivery the fourth job, which adds the Cinema ad job
        // once an ad is ready.
        PlayerPrefs.SetInt("totalMissionCount", 3);
        RewardedAdNetwork.IsReady = false;
        Load(1, 1);
        // Forces the Pizzeria-to-GreenStreet offer, so the route and the 3500 reward are fixed for
        // this test.
        Center.sendFixMissionMessage(Job("Pizzeria"), "GreenStreet");
        TapJob("Pizzeria");
        Tap("Canvas/Phone/Screen/Receive");
        Move(0, 30, 4);
        int before = Money;
        // Reaching (0, -300) delivers at GreenStreet: within 1.5 s the reward panel is open and
        // 3500 is paid. Within a further 2 s the job leaves the phone and the counter rises to 4.
        Move(0, -300, 1.5f);
        Assert.True(Find("Canvas/GetReward").activeSelf);
        Assert.Equal(before + 3500, Money);
        RewardedAdNetwork.IsReady = true;
        EngineHost.Run(2);
        Assert.DoesNotContain(Job("Pizzeria"), Phone.mobileMissions);
        Assert.Null(Center.currentMission);
        Assert.Equal(4, PlayerPrefs.GetInt("totalMissionCount"));
        Assert.Contains(Job("Cinema"), Phone.mobileMissions);
        Center.sendFixWatchADMissionMessage();   // the next fourth job, with the ad job still on the phone
        // Cinema stays on the phone exactly once, and both the bag and the receiver are gone.
        Assert.Single(Phone.mobileMissions, m => m == Job("Cinema"));
        Assert.Null(CarParkGameRule.instanse.userPartyBus.bagloader.bag);
        Assert.Null(Find("World/Targets/GreenStreet/Main/GiveThing/Receiver/People(Clone)"));
    }

    [Fact]
    public void PassengerRidesFromTheStopToTheDropOffPoint()
    {
        // BusStop is offered through the guide call with OakAvenue as target. The pick-up at (-30,
        // 0) seats a person on the bike, and the drop-off at (300, 300) pays the job's reward,
        // removes it and empties the seat.
        Load(0);
        Center.sendMessageInGuide(Job("BusStop"), "OakAvenue");
        TapJob("BusStop");
        Tap("Canvas/Phone/Screen/Receive");
        Move(-30, 0);
        Assert.NotNull(Find("World/Bike/Seat/People(Clone)"));
        int before = Money;
        Move(300, 300);
        Assert.Equal(before + Job("BusStop").missionReward, Money);
        Assert.DoesNotContain(Job("BusStop"), Phone.mobileMissions);
        Assert.Null(Find("World/Bike/Seat/People(Clone)"));
    }

    [Fact]
    public void JobTakenOnASharedTargetIsDeliveredThere()
    {
        Load(0);
        // Two offered jobs share OakAvenue but only BusStop is taken; arriving there pays and
        // completes BusStop and ends the job state.
        Center.sendMessageInGuide(Job("BusStop"), "OakAvenue");
        Center.sendMessageInGuide(Job("PostOffice"), "OakAvenue");
        TapJob("BusStop");
        Tap("Canvas/Phone/Screen/Receive");
        Move(-30, 0);
        int before = Money;
        Move(300, 300);
        Assert.Equal(before + Job("BusStop").missionReward, Money);
        Assert.True(Job("BusStop").iscomplete);
        Assert.False(Center.doingMisson);
    }

    [Fact]
    public void DeleteAndGiveUpClearTheJob()
    {
        Load(0);
        Center.sendMessageInGuide(Job("BusStop"), "OakAvenue");
        TapJob("BusStop");
        // Delete removes the BusStop offer and hides its map point within 0.2 s, leaving Pizzeria.
        Tap("Canvas/Phone/Screen/Delete");
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { Job("Pizzeria") }, Phone.mobileMissions);
        Assert.False(Job("BusStop").mappingMapPoint.gameObject.activeSelf);

        // Pizzeria is then taken and loaded, and GiveUp undoes all of it: the received flags, bag,
        // carried item, receiver and map mark. It also brings back the Garage station and the
        // job's trigger so the job can be taken again. The item is checked with Unity's ==, which
        // treats a destroyed object as null.
        Tap("Canvas/Phone/Screen/Receive");
        Move(0, 30, 4);
        Move(0, 0);
        Tap("Canvas/Phone/Screen/GiveUp");
        EngineHost.Step();
        MissionBaseNode pizzeria = Job("Pizzeria");
        Assert.False(pizzeria.isReceived || Center.doingMisson);
        Assert.Null(CarParkGameRule.instanse.userPartyBus.bagloader.bag);
        Assert.True(pizzeria.missionGetThing.item == null);
        Assert.Null(Find("World/Targets/GreenStreet/Main/GiveThing/Receiver/People(Clone)"));
        Assert.False(pizzeria.mappingMapPoint.receivedMark.activeSelf);
        Assert.True(Find("World/Missions/Garage").activeSelf);
        Assert.True(pizzeria.trigger.gameObject.activeSelf);
    }

    [Fact]
    public void StationsSpinOpenTheirMenusAndAct()
    {
        // Spawn index 1 starts the bike at (1500, 0, 0), by the stations. Cinema's display spins
        // from the start. Stopping at (1500, 40) opens its buttons and hides the HUD, and WatchAD
        // pays after 1.2 s and gives back HUD and control.
        Load(1, 1);
        WatchAdMission cinema = (WatchAdMission)Job("Cinema");
        Assert.True(cinema.rotateItem.isRun);
        Move(1500, 40, 1);
        Assert.True(Find("World/Missions/Cinema/Screen/Buttons").activeSelf);
        Assert.False(Find("Canvas/HUD").activeSelf);
        int before = Money;
        Tap("World/Missions/Cinema/Screen/Buttons/WatchAD");
        EngineHost.Run(1.2f);
        Assert.Equal(before + cinema.missionReward, Money);
        Assert.False(cinema.watchADUI.activeSelf);
        Assert.True(Find("Canvas/HUD").activeSelf && CarParkGameRule.instanse.userCar.canControl);

        Move(1460, 0, 1);
        // BuyOil opens OilAddCanvas at the scene root; Close destroys it and closes the station
        // screen.
        Tap("World/Missions/GasStation/Screen/Buttons/BuyOil");
        Tap("OilAddCanvas(Clone)/Close");
        EngineHost.Step();
        Assert.Null(Find("OilAddCanvas(Clone)"));
        Assert.True(Find("Canvas/HUD").activeSelf && !Find("World/Missions/GasStation/Screen").activeSelf);

        Move(1540, 0, 1);
        // GoGarage leaves for the Garage scene within 2 s.
        Tap("World/Missions/Garage/Screen/Buttons/GoGarage");
        EngineHost.Run(2);
        Assert.Equal("Garage", EngineHost.ActiveScene);
    }

    [Fact]
    public void JobAreasAddAndWithdrawJobsAndTargetsLeaveTheDraw()
    {
        // Jobs stay in missionList only while the bike is in their area, so at (5000, 5000)
        // PostOffice drops out. A target leaves missionTargetList while the bike stands at it,
        // here GreenStreet at (0, -300), and returns when the bike moves away.
        Load(0);
        Assert.Contains(Job("PostOffice"), Center.missionList);
        Move(5000, 5000);
        Assert.DoesNotContain(Job("PostOffice"), Center.missionList);
        MissionTargetNode green = Find<MissionTargetNode>("World/Targets/GreenStreet");
        Move(0, -300);
        Assert.DoesNotContain(green, Center.missionTargetList);
        Move(0, 0);
        Assert.Contains(green, Center.missionTargetList);

        // Reset clears the host, and RegisterAll registers the scenes again before the next load;
        // in level mode no jobs are listed.
        EngineHost.Reset();
        Scenes.RegisterAll();
        Load(1, 0, true);
        Assert.Empty(Center.missionList);
    }

    [Fact]
    public void BikeStartsAtTheSavedSpawnPointAndLeavingSavesTheNearest()
    {
        // From (20, 10), leaving for Cover stores spawn index 0, so the nearest point is saved
        // during the scene change itself, with no step needed.
        Load(1, 1);
        Assert.Equal(new Vector3(1500, 0, 0), Find("World/Bike").transform.position);
        Move(20, 10);
        SceneManager.LoadScene("Cover");
        Assert.Equal(0, PlayerPrefs.GetInt("CarSpawnPointIndex"));
    }

    [Fact]
    public void GuideOffersItsJobPointsAtItAndStartsTheOffersWhenDone()
    {
        // The guide offers only Pizzeria to GreenStreet, points at the first phone button and
        // turns off the list's layout group, and no timed offer joins in 30 s. Receiving hides the
        // pointer and restores the layout. A full delivery stores FirstEnterInGame as 1, ends the
        // guide and starts the offers.
        Load(0);
        GuideSystem guide = Find<GuideSystem>("Canvas/Guide");
        Assert.Equal(new[] { Job("Pizzeria") }, Phone.mobileMissions);
        Assert.Equal("GreenStreet", Job("Pizzeria").missionTarget.targetName);
        Assert.True(guide.CurrentGuide.gameObject.activeSelf);
        Assert.Equal(Phone.mobileButtons[0].gameObject, guide.CurrentGuide.guideBtn);
        Assert.False(Find<UnityEngine.UI.HorizontalLayoutGroup>("Canvas/Phone/Screen/List").enabled);
        EngineHost.Run(30);
        Assert.Single(Phone.mobileMissions);

        ReceiveOnPhone();
        Assert.False(guide.CurrentGuide.gameObject.activeSelf);
        Assert.True(Find<UnityEngine.UI.HorizontalLayoutGroup>("Canvas/Phone/Screen/List").enabled);
        Move(0, 30, 4);
        Move(0, -300, 4);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstEnterInGame"));
        Assert.False(CarParkGameRule.instanse.isInGuide);
        Assert.NotEmpty(Phone.mobileMissions);
    }

    [Fact]
    public void MissionDataRoundTripsAndMissionsCommandsAndIcons()
    {
        Load(0);
        // Icons follow the job type. GetExData packs reward, name, id, type and grade into exData;
        // ToList keeps a separate copy, and SetExData with it restores all five fields after they
        // are overwritten.
        MissionBaseNode post = Job("PostOffice");
        Assert.Equal("postIcon", post.missionIcon.name);
        Assert.Equal("peopleIcon", Job("BusStop").missionIcon.name);
        post.missionReward = 3500;
        post.GetExData();
        var saved = post.exData.ToList();
        post.missionReward = 1; post.missionName = "x"; post.id = 9; post.type = typeId.food; post.missionGrade = MissionGrade.high;
        post.SetExData(saved);
        Assert.Equal((3500, "PostOffice", 1, typeId.post, MissionGrade.low), (post.missionReward, post.missionName, post.id, post.type, post.missionGrade));

        // With Pizzeria at 5 and GasStation at 0, setMissionId leaves GasStation at 5 and Pizzeria
        // at 0. SortByMissionId orders the Missions children by id, so GasStation with 0 comes
        // first.
        Missions missions = Find<Missions>("World/Missions");
        Job("Pizzeria").id = 5;
        Job("GasStation").id = 0;
        missions.setMissionId();
        Assert.Equal(5, Job("GasStation").id);
        Assert.Equal(0, Job("Pizzeria").id);
        Job("Pizzeria").id = 5;
        Job("GasStation").id = 0;
        missions.SortByMissionId();
        Assert.Equal("GasStation", Find("World/Missions").transform.GetChild(0).name);
    }

    [Fact]
    public void ArrowPointsAtTheTargetAndHides()
    {
        // The arrow is at zero scale until a job is received. From (100, 0) it points toward the
        // Pizzeria start point that Move(0, 30) drives into: yaw = atan2(-100, 30) ≈ -73.3°, which
        // eulerAngles reports as 286.7°. Near the start point, or with isReleaseGps set, the scale
        // drops back to zero.
        Load(0);
        Transform arrow = Find("World/MissionArrow").transform;
        Assert.Equal(Vector3.zero, arrow.localScale);
        Move(100, 0);
        ReceiveOnPhone();
        Assert.Equal(Vector3.one, arrow.localScale);
        Assert.InRange(arrow.eulerAngles.y, 286f, 287.5f);
        Move(0, 15);
        Assert.Equal(Vector3.zero, arrow.localScale);
        Move(100, 0);
        CarParkGameRule.instanse.missionArrow.gpsSystem.isReleaseGps = true;
        EngineHost.Step();
        Assert.Equal(Vector3.zero, arrow.localScale);
    }
}
