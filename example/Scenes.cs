// The scene builders: what the scene files of "Cover", "Loading", "Garage" and "ingame" hold, built from the project's classes
// and src/Resources prefabs. Each area adds its part in its own file (Scenes.<Area>.cs) through the partial methods below.
using System;
using System.Collections.Generic;
using bravonia;
using EnhancedUI.EnhancedScroller;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Roots that Go made inactive but that should end up active; Build switches them on in the
    /// order they were made, then empties the list.
    /// </summary>
    static readonly List<GameObject> sleeping = new List<GameObject>();

    /// <summary>
    /// Each scene name is tied to a builder that runs through Build, so the rule about sleeping
    /// roots holds for every scene.
    /// </summary>
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("Cover", () => Build(BuildCover));
        EngineHost.RegisterScene("Loading", () => Build(BuildLoading));
        EngineHost.RegisterScene("Garage", () => Build(BuildGarage));
        EngineHost.RegisterScene("ingame", () => Build(BuildIngame));
    }

    // Roots are made inactive and woken together once the scene is built, so every Awake sees its fields set, as after a scene load.
    static void Build(Action builder)
    {
        builder();
        // The roots wake in creation order, so in "ingame" the World objects run Awake before the
        // Canvas ones.
        foreach (GameObject go in sleeping) go.SetActive(true);
        sleeping.Clear();
    }

    /// <summary>
    /// A child is attached with worldPositionStays false, so it keeps local defaults under its
    /// parent. A root is switched off at once, so nothing added to it or below it runs Awake before
    /// Build ends. With active false, a root never goes into sleeping and stays off.
    /// </summary>
    public static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject();
        go.name = name;
        if (parent != null) go.transform.SetParent(parent, false);
        else { go.SetActive(false); if (active) sleeping.Add(go); }
        // For a child this hides it until game code shows it, as the pause, win and fail panels
        // are.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// While a scene is built, the component lands on an object that is inactive in the hierarchy,
    /// so its Awake waits for the wake-up in Build.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        Button b = Add<Button>(name, parent, active);
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// tweenName picks the UITween animation, such as "Pause", "win" or "Fail" below.
    /// </summary>
    public static GameObject Tween(string name, Transform parent, string tweenName, bool active = true)
    {
        GameObject go = Go(name, parent, active);
        go.AddComponent<UITween>().tweenName = tweenName;
        return go;
    }

    static partial void BuildCoverArea(Transform canvas);
    static partial void BuildGarageShop(Transform canvas, Garage garage);
    static partial void BuildGarageDaily(Transform canvas);
    static partial void BuildGarageLevels(Transform canvas);
    static partial void BuildIngameMissions(Transform world, Transform canvas, CarParkGameRule rule);
    static partial void BuildIngameFuel(Transform canvas, CarParkGameRule rule);
    static partial void BuildIngameLevel(Transform world, Transform canvas, CarParkGameRule rule);
    static partial void BuildIngameTools(Transform world);

    /// <summary>
    /// Every scene gets its own root named "Canvas" that carries a FinalPosition.
    /// </summary>
    static Transform Canvas()
    {
        Transform canvas = Go("Canvas").transform;
        canvas.gameObject.AddComponent<FinalPosition>();
        return canvas;
    }

    static void BuildCover()
    {
        Transform canvas = Canvas();
        Cover cover = Add<Cover>("Cover", canvas);
        Tween("Title", canvas, "Cover");
        GameObject help = Go("Help", canvas);
        help.AddComponent<HelpCtrl>();
        // The Back button inside Help calls the HelpCtrl on Help itself.
        Btn("Back", help.transform, help.GetComponent<HelpCtrl>().OnBack);
        cover.help = help;
        // Career mode has both flags false, LevelButton sets levelMode and FreeButton sets
        // freeMode.
        ModeSelectBaseButton career = ModeButton("CareerButton", canvas, false, false);
        ModeButton("LevelButton", canvas, false, true);
        ModeButton("FreeButton", canvas, true, false);
        cover.guideModeButton = career;
        Btn("GuideReset", canvas, cover.resetGuideWidthConfirm);
        BuildCoverArea(canvas);
    }

    static ModeSelectBaseButton ModeButton(string name, Transform canvas, bool freeMode, bool levelMode)
    {
        ModeSelectBaseButton mode = Add<ModeSelectBaseButton>(name, canvas);
        mode.freeMode = freeMode;
        mode.levelMode = levelMode;
        // The Button goes on the same object as the mode component, so a click calls its PlayMode.
        mode.gameObject.AddComponent<Button>().onClick.AddListener(mode.PlayMode);
        return mode;
    }

    static void BuildLoading()
    {
        Transform canvas = Canvas();
        LoadingAnimate animate = Add<LoadingAnimate>("LoadingAnimate", canvas);
        animate.loading = Add<Loading>("Loading", canvas);
        // Adding a RectTransform turns the object's plain Transform into a RectTransform.
        animate.car = Add<RectTransform>("Car", canvas);
    }

    static void BuildGarage()
    {
        Transform canvas = Canvas();
        Garage garage = Add<Garage>("Garage", canvas);
        garage.carScroller = Add<EnhancedScroller>("Cars", canvas);
        garage.paintScroller = Add<EnhancedScroller>("Paints", canvas);
        garage.wheelScroller = Add<EnhancedScroller>("Wheels", canvas);
        // Resources.Load gives null when no resource of that name and type exists.
        garage.carCellPrefab = Resources.Load<BuyCarItemView>("CarCell");
        garage.paintCellPrefab = Resources.Load<CarItemsView>("PaintCell");
        garage.wheelCellPrefab = Resources.Load<CarItemsView>("WheelCell");
        garage.paintRenderer = Add<MeshRenderer>("Bike", canvas);
        garage.wheelView = Add<Image>("Wheel", canvas);
        BuildGarageShop(canvas, garage);
        BuildGarageDaily(canvas);
        BuildGarageLevels(canvas);
    }

    static void BuildIngame()
    {
        Transform world = Go("World").transform;
        Transform canvas = Canvas();
        // The rule comes first so it goes first when the scene unloads (it saves the spawn point from the bike).
        CarParkGameRule rule = Add<CarParkGameRule>("GameRule", world);
        GameObject bike = Go("Bike", world);
        bike.tag = "Player";
        bike.AddComponent<Rigidbody>();
        rule.userCar = bike.AddComponent<RMCRealisticMotorcycleController>();
        rule.followCamera = Add<FollowCamera>("FollowCamera", world);
        // The cameras become children of the follow camera in this order; ChangeCameraByName picks
        // them by these names, for example "Camera1" from CarParkGameRule.
        foreach (string view in new[] { "Camera1", "3DuiCamera", "GiveThingRightCamera" })
            rule.followCamera.cameras.Add(Go(view, rule.followCamera.transform));
        rule.followCamera.target = bike.transform;

        // The HUD is rule.gameUI, so showUI and hideUI toggle every child placed under it below.
        rule.gameUI = Go("HUD", canvas);
        rule.getRewardPanel = Go("GetReward", canvas, false);
        CarParkUICtrl ui = Add<CarParkUICtrl>("UI", canvas);
        ui.gameRule = rule;
        ui.speedInfo = Add<SpeedInfo>("Speed", rule.gameUI.transform);
        ui.speedInfo.speedText = Txt("SpeedText", ui.speedInfo.transform);
        ui.gameTimeText = Txt("Time", rule.gameUI.transform);
        ui.goodText = Txt("Goods", rule.gameUI.transform);
        ui.infoText = Txt("Info", rule.gameUI.transform);
        ui.starTimeText = Txt("StarTime", rule.gameUI.transform);
        ui.normalModeTimeInfo = rule.gameUI;
        // Both pause panels use the "Pause" tween, start hidden and have their own Close button;
        // the single PauseButton on the HUD opens them.
        ui.pause = Tween("Pause", canvas, "Pause", false);
        Btn("Close", ui.pause.transform, ui.ClosePause);
        ui.freeModePausePanel = Tween("FreePause", canvas, "Pause", false);
        Btn("Close", ui.freeModePausePanel.transform, ui.ClosePause);
        Btn("PauseButton", rule.gameUI.transform, ui.OpenPause);
        // SetWinInfo fills these five texts on the win panel.
        ui.win = Tween("Win", canvas, "win", false);
        ui.starBonue = Txt("StarBonus", ui.win.transform);
        ui.timeBonus = Txt("TimeBonus", ui.win.transform);
        ui.totalBonus = Txt("TotalBonus", ui.win.transform);
        ui.starInfo = Txt("StarInfo", ui.win.transform);
        ui.timeInfo = Txt("TimeInfo", ui.win.transform);
        ui.fail = Tween("Fail", canvas, "Fail", false);
        ui.failHint = Txt("Hint", ui.fail.transform);
        ui.blackmask = Go("BlackMask", canvas, false);
        // The skip button starts hidden; CarParkLevelRule shows it through SetSkipButtonState
        // after a fail.
        ui.skipButton = Add<Button>("Skip", rule.gameUI.transform, false);
        ui.controlButtonsRoot = Add<RectTransform>("Controls", rule.gameUI.transform);

        // The areas build last, so they can reach the shared objects through rule and ui. A
        // partial method that no area implements does nothing.
        BuildIngameMissions(world, canvas, rule);
        BuildIngameFuel(canvas, rule);
        BuildIngameLevel(world, canvas, rule);
        BuildIngameTools(world);
    }
}
