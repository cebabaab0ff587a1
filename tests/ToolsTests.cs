/*
 * These tests build parts of the ingame scene with the Scenes builders and check each tool
 * component against exact numbers. The tools covered are transform adjusters and their undo, the
 * display-car stripper, reparenting, animator state previews, vehicle joint items, colour-looping
 * effects, the dancer's path walk, and the Curvy spline plane and mesh makers. The constructor
 * routes the host's log into a list, so tests can assert the exact error lines in order, and
 * Dispose sends logging back to the console. Every test builds under an inactive World, so Awake
 * runs on the finished hierarchy. Host steps then reach Start and Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class ToolsTests : TestBase, IDisposable
{
    /// <summary>
    /// This list is per test instance, so one test's logs never show up in another's assertions.
    /// </summary>
    readonly List<string> logs = new List<string>();

    public ToolsTests() { EngineHost.Log = logs.Add; }

    public void Dispose() { EngineHost.Log = Console.WriteLine; }

    // Builds one part of the ingame scene under an inactive World, then wakes it, as the scene builder does.
    static void Built(Action<Transform> build)
    {
        GameObject world = new GameObject("World");
        // While World is inactive, no component wakes before the siblings it looks up exist. They
        // all wake together when it is activated.
        world.SetActive(false);
        build(world.transform);
        world.SetActive(true);
    }

    /// <summary>
    /// The 0.01 tolerance absorbs float error from rotations and normalising.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

    /// <summary>
    /// The summed difference over the four channels must stay under 0.05, so colours sampled after
    /// timed steps need not match exactly.
    /// </summary>
    static void Near(Color expected, Color actual) =>
        Assert.True(Math.Abs(expected.r - actual.r) + Math.Abs(expected.g - actual.g) + Math.Abs(expected.b - actual.b) + Math.Abs(expected.a - actual.a) < 0.05f, expected + " != " + actual);

    [Fact]
    public void AdjustAppliesEachCalculationAndUndoSwaps()
    {
        Built(Scenes.BuildAdjusters);
        // This local helper runs Adjust once on the named adjuster and returns its transform for
        // checking.
        Transform Adjust(string name) { TransformAdjust a = Find<TransformAdjust>("World/Adjust/" + name); a.Adjust(); return a.transform; }
        Near(new Vector3(2, 3, 5), Adjust("AddLocal").localPosition);
        Near(new Vector3(3, 4, 5), Adjust("AddScale").localScale);
        Near(new Vector3(3, 3, 4), Adjust("TranslateSelf").position);
        Near(new Vector3(2, 3, 5), Adjust("TranslateWorld").position);
        Near(new Vector3(0, -1, 0), Adjust("RotateSelf").forward);
        Transform rotateWorld = Adjust("RotateWorld");
        // RotateWorld must turn the whole frame: forward ends on +X and up on +Z.
        Near(new Vector3(1, 0, 0), rotateWorld.forward);
        Near(new Vector3(0, 0, 1), rotateWorld.up);
        Near(new Vector3(1, 3, 8), Adjust("Multiply").localScale);
        Near(new Vector3(1, 3, 1), Adjust("Divide").localPosition);
        Near(new Vector3(0, 30, 0), Adjust("SetValue").eulerAngles);

        TransformAdjust divide = Find<TransformAdjust>("World/Adjust/Divide");
        // The first undo restores the value from before Adjust. The second restores (1,3,1) again,
        // so undo swaps the current and last values rather than walking back a history.
        divide.UndoLastAdjust();
        Near(new Vector3(2, 3, 4), divide.transform.localPosition);
        divide.UndoLastAdjust();
        Near(new Vector3(1, 3, 1), divide.transform.localPosition);
        TransformAdjust self = Find<TransformAdjust>("World/Adjust/TranslateSelf");
        // TranslateSelf moved the world position to (3,3,4), and undo returns the local position
        // to (2,3,4).
        self.UndoLastAdjust();
        Near(new Vector3(2, 3, 4), self.transform.localPosition);
    }

    [Fact]
    public void DisplayCarStripsListedComponentsAndObjects()
    {
        CreateDisplayCar car = null;
        Built(w => car = Scenes.BuildDisplayCar(w));
        // GetObjectPath records each listed object as a path relative to the car, in list order.
        car.GetObjectPath();
        Assert.Equal(new[] { "Spoiler", "Shadow", "Body/Headlight" }, car.deletedObjectPaths);

        // Stripping removes the car's rigidbody and box collider, the wheel's tracker and
        // collider, and the listed objects. A component that can't be found and an object that
        // doesn't exist each log one error, and the rest of the work still goes ahead.
        car.CreateDisplayObj();
        Assert.Null(car.GetComponent<Rigidbody>() ?? (Component)car.GetComponent<BoxCollider>());
        Assert.Null(Find("World/DisplayCar/Wheel").GetComponent<TransformTrack>());
        Assert.Null(Find("World/DisplayCar/Wheel").GetComponent<SphereCollider>());
        Assert.Null(Find("World/DisplayCar/Shadow") ?? Find("World/DisplayCar/Body/Headlight"));
        Assert.Equal(new[] { "Error: get Compoennt Error Exhaust", "Error: Didn't exit Spoiler" }, logs);

        // GetComponentsName is private, so reflection calls its parameterless overload. It lists
        // the type names left on the car and on its children after stripping.
        typeof(CreateDisplayCar).GetMethod("GetComponentsName", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(car, null);
        Assert.Equal(new[] { "Transform", "CreateDisplayCar" }, car.components);
        Assert.Equal(new[] { "Transform", "MeshRenderer" }, car.childComponents);

        // the destroyed entries leave objlist; the paths stay
        car.GetObjectPath();
        Assert.Empty(car.objlist);
        Assert.Equal(3, car.deletedObjectPaths.Count);
    }

    [Fact]
    public void SetParentTransformReparentsInAwakeOrStart()
    {
        Built(Scenes.BuildParenting);
        // AwakeChild already sits under Holder before any step, because its reparenting ran in
        // Awake.
        Near(new Vector3(1, 0, 0), Find("World/Parenting/Holder/AwakeChild").transform.position);
        Assert.NotNull(Find("World/Parenting/StartChild")); // not before Start
        // StartChild is still at the top of Parenting until this step runs Start.
        EngineHost.Step();
        Transform late = Find("World/Parenting/Holder/StartChild").transform;
        Near(new Vector3(2, 0, 0), late.localPosition);
        Near(new Vector3(2, 5, 0), late.position);

        SetParentTransform set = late.GetComponent<SetParentTransform>();
        set.targetParent = null;
        // With a null target, SetTargetParent detaches the object to a scene root.
        set.SetTargetParent();
        Assert.Null(late.parent);
        Assert.Contains(late.gameObject, EngineHost.Roots());
    }

    [Fact]
    public void PreviewStepsPlaysAndCrossfadesStates()
    {
        Built(Scenes.BuildPreviews);
        AnimatorStatePreview loop = Find<AnimatorStatePreview>("World/Preview");
        Assert.Equal("Run", loop.Step(-1));
        Assert.Equal(2, loop.currentStateIndex);
        loop.PlayState(1);
        Func<string, bool> playing = state => loop.targetAnimator.GetCurrentAnimatorStateInfo(0).IsName(state);
        Assert.True(playing("Idle"));
        loop.CrossState(0.5f, 1);
        Assert.True(playing("Walk"));
        Assert.Equal("Walk", loop.GetCurrentStateClip().name);
        loop.PlayState("Run");
        Assert.True(playing("Run"));
        Assert.Equal(1, loop.currentStateIndex);

        AnimatorStatePreview clamp = Find<AnimatorStatePreview>("World/PreviewClamp");
        // The clamping preview saturates instead of wrapping. A step of +5 stops on the last
        // state, and -7 stops on the first, index 0.
        Assert.Equal("Run", clamp.Step(5));
        Assert.Equal("Idle", clamp.Step(-7));
        Assert.Equal(0, clamp.currentStateIndex);

        // fewer clips than states: the clip count clamps the shared index; empty lists give nothing and leave it
        loop.animationClips.RemoveAt(2);
        loop.currentStateIndex = 2;
        Assert.Equal("Idle", loop.GetCurrentStateClip().name);
        Assert.Equal(0, loop.currentStateIndex);
        loop.stateNameList.Clear();
        loop.animationClips.Clear();
        Assert.Equal("", loop.Step(7));
        Assert.Null(loop.GetCurrentStateClip());
        Assert.Equal(7, loop.currentStateIndex);
    }

    [Fact]
    public void JointItemsAlignEveryFrameOrOnTheWheelAlignAction()
    {
        // Car and Bike carry controllers, and Cart is tracked every frame by the second argument.
        // Trailer has neither.
        string[] vehicles = { "Car", "Bike", "Cart", "Trailer" };
        Built(w =>
        {
            Scenes.Go("Car", w).AddComponent<RCCCarControllerV2>();
            Scenes.Go("Bike", w).AddComponent<RMCRealisticMotorcycleController>();
            Scenes.Go("Cart", w);
            Scenes.Go("Trailer", w);
            foreach (string v in vehicles) Scenes.JointItems(w.Find(v).gameObject, v == "Cart");
        });
        EngineHost.Step();
        foreach (string v in vehicles) Find("World/" + v + "/FrontWheel").transform.position = new Vector3(0, 0.3f, 3);
        // This second step has to realign the parts to the moved front wheels.
        EngineHost.Step();
        foreach (string v in vehicles.Take(3))
        {
            Transform t = Find("World/" + v).transform;
            Near(new Vector3(0, 0.3f, 1), t.Find("Frame").position);
            Near(new Vector3(0, 0.3f, 3), t.Find("Mudguard").position);
            // The fork faces the wheel: (0,0.3,3) has length about 3.015, so forward is about
            // (0,0.0995,0.995).
            Near(new Vector3(0, 0.3f, 3).normalized, t.Find("Fork").forward);
            Near(new Vector3(1, 1, 4), t.Find("Chain").localScale);
        }
        // no controller and no per-frame tracking: nothing aligns it
        Near(Vector3.zero, Find("World/Trailer/Frame").transform.position);
    }

    [Fact]
    public void GetJointItemsCollectsActiveTrackersAndTheController()
    {
        VehicleJointItems joint = null;
        Built(w =>
        {
            GameObject bike = Scenes.Go("Bike", w);
            bike.AddComponent<RMCRealisticMotorcycleController>();
            joint = Scenes.JointItems(bike, true);
            Scenes.Add<AxisForward>("Mirror", bike.transform, false);
            Scenes.Add<AxisForward>("Bell", bike.transform);
        });
        // The controller reference is cleared first, so the assertion shows that GetJointItems
        // finds the controller again by itself.
        joint.userMotorcycle = null;
        joint.GetJointItems();
        // Mirror was added inactive, so it is skipped. Only active AxisForward trackers are
        // collected, in child order.
        Assert.Equal(new[] { "Fork", "Bell" }, joint.axisForwardTracker.Select(t => t.name));
        Assert.Equal("Frame", Assert.Single(joint.centerTracker).name);
        Assert.True(joint.userMotorcycle != null && joint.userCar == null);
    }

    [Fact]
    public void DoorAndLightLoopTheirColoursAndLampFollowsVisibility()
    {
        Built(Scenes.BuildEffects);
        Material door = Find<MeshRenderer>("World/ColorDoor").material;
        Light light = Find<Light>("World/DiscoLight");
        Projector projector = Find<Projector>("World/Lamp/Projector");
        Assert.True(projector.enabled);
        // The door cycles red, green, yellow at half intensity, 0.3 s apart, so the total times of
        // 0.29, 0.59, 0.89 and 1.19 s read red, green, yellow, red.
        EngineHost.Step(0.29f);
        Near(Color.red * 0.5f, door.color);
        Assert.True(projector.enabled);                   // Start turns it off, then the lamp is seen
        EngineHost.Step(0.3f);
        Near(Color.green * 0.5f, door.color);
        EngineHost.Step(0.3f);
        Near(Color.yellow * 0.5f, door.color);
        EngineHost.Step(0.3f);
        Near(Color.red * 0.5f, door.color);

        EngineHost.Step(0.3f);
        // The light is sampled at total times of 1.49, 2.01 and 2.51 s and reads blue, green, red,
        // about half a second apart.
        Near(Color.blue, light.color);
        EngineHost.Step(0.52f);
        Near(Color.green, light.color);
        EngineHost.Step(0.5f);
        Near(Color.red, light.color);

        // The projector follows the lamp's visibility: it turns off one step after the lamp hides
        // and back on one step after it shows.
        Find("World/Lamp").SetActive(false);
        EngineHost.Step();
        Assert.False(projector.enabled);
        Find("World/Lamp").SetActive(true);
        EngineHost.Step();
        Assert.True(projector.enabled);
    }

    [Fact]
    public void DancerDancesThenWalksThePathDroppingAndClimbing()
    {
        DancePeople dancer = null;
        Built(w => dancer = Scenes.BuildDanceFloor(w));
        EngineHost.Step();
        Animator animator = dancer.GetComponent<Animator>();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("dance"));
        // A normalized time below 0.9 means the dance is still in its first play-through.
        Assert.InRange(animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 0f, 0.9f);

        Assert.True(EngineHost.Click(Find("World/DanceFloor/Walk")));
        // Clicking Walk places the dancer on the first path point and switches it to IdleWalk.
        Near(new Vector3(-100, 0, 20), dancer.transform.position);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("IdleWalk"));
        EngineHost.Run(5);
        // After Run(5) it is heading for point 2 on UphillWalk. Run(3) later it has finished: it
        // is deactivated, walkToTarget is cleared, and it stands at about y = 1, the top of the
        // climb.
        Assert.Equal(2, dancer.nowPoint);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("UphillWalk"));
        EngineHost.Run(3);
        Assert.False(dancer.gameObject.activeSelf || dancer.walkToTarget);
        Assert.InRange(dancer.transform.position.y, 0.9f, 1.1f);

        // beyond the last point (its local x > 0) it starts from the one before, where it stands
        dancer.gameObject.SetActive(true);
        dancer.transform.position = new Vector3(-97, 0, 24);
        EngineHost.Click(Find("World/DanceFloor/Walk"));
        // Starting from point 1 means it is not moved from where it stands.
        Assert.Equal(1, dancer.nowPoint);
        Near(new Vector3(-97, 0, 24), dancer.transform.position);
    }

    [Fact]
    public void PlaneMakerBuildsAMeshForEachModeAndFaceOrLogsAndStops()
    {
        Built(Scenes.BuildPlanes);
        EngineHost.Step();
        Assert.False(Find<CurvySpline>("World/Planes/Outline").enabled);
        // The mesh already exists after the first step, because Start built it.
        Assert.Equal(5, Find<MeshFilter>("World/Planes/SegmentPoint").sharedMesh.vertices.Length);   // built at Start
        CurvySplinePlaneMaker Make(string name) { CurvySplinePlaneMaker m = Find<CurvySplinePlaneMaker>("World/Planes/" + name); m.UpdateMesh(); return m; }

        Mesh front = Make("SegmentPoint").targetMeshFilter.sharedMesh;
        Assert.Equal(5, front.vertices.Length);
        Near(new Vector3(6, 0, 3), front.vertices[2]);
        // Triangles fan out from vertex 0, so five points give three triangles.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 0, 3, 4 }, front.triangles);
        // The collider shares the very same mesh instance as the filter.
        Assert.Same(front, Find<MeshCollider>("World/Planes/SegmentPoint").sharedMesh);

        CurvySplinePlaneMaker both = Make("FixedF");
        Assert.Equal(11, both.meshSegmentPointTfs.Count);
        int[] tris = both.targetMeshFilter.sharedMesh.triangles;
        // With 11 points a face has 9 triangles, and two faces give 9 × 3 × 2 = 54 indices. The
        // back face starts at index 27 with reversed winding.
        Assert.Equal(9 * 6, tris.Length);
        Assert.Equal(new[] { 0, 1, 2, 2, 1, 0 }, tris.Take(3).Concat(tris.Skip(27).Take(3)));

        CurvySplinePlaneMaker back = Make("FixedDistance");
        CurvySpline outline = back.targetCurvySpline;
        // Interior points are spaced 2 units apart along the outline, so point i lies at distance
        // 2i. The end points mark the range limits and are not checked. A back-only face is wound
        // 2,1,0.
        for (int i = 1; i < back.meshSegmentPointTfs.Count - 1; i++)
            Assert.InRange(outline.TFToDistance(back.meshSegmentPointTfs[i]), 2 * i - 0.05f, 2 * i + 0.05f);
        Assert.Equal(new[] { 2, 1, 0 }, back.targetMeshFilter.sharedMesh.triangles.Take(3));

        List<float> adaptive = Make("Adaptive").meshSegmentPointTfs;
        // The adaptive mode keeps the range ends of 0.25 and 0.75 and adds points between them.
        Assert.Equal(0.25f, adaptive[0]);
        Assert.Equal(0.75f, adaptive[adaptive.Count - 1]);
        Assert.True(adaptive.Count > 2);

        foreach (string name in new[] { "OnePoint", "EmptyRange" })
        {
            CurvySplinePlaneMaker maker = Find<CurvySplinePlaneMaker>("World/Planes/" + name);
            Assert.Null(maker.targetMeshFilter.sharedMesh);
            Assert.Null(maker.GetComponent<MeshCollider>());
        }
        // Each bad maker logs one error and builds no mesh and no collider. The logs come in the
        // order of the loop above.
        Assert.Equal(new[] { "Error: Point Count Limit Large Than 1", "Error: Error Tf Range Or ExtrusionParameter" }, logs);
    }

    [Fact]
    public void CombineMeshOffsetsTrianglesAndUvRepeatSwapsAxes()
    {
        Built(Scenes.BuildPlanes);
        Find<CurvySplinePlaneMaker>("World/Planes/SegmentPoint").UpdateMesh();
        Mesh a = Find<MeshFilter>("World/Planes/SegmentPoint").sharedMesh;
        // The null entry is skipped, so two copies of the 5-vertex mesh give 10 vertices. The
        // second copy's indices are offset by 5, which makes the fourth triangle 5,6,7.
        Mesh combined = CurvySplineMeshMaker.CombineMesh(a, CurvySplineMeshMaker.CombineMesh(new List<Mesh> { null, a }));
        Assert.Equal(10, combined.vertices.Length);
        Assert.Equal(new[] { 5, 6, 7 }, combined.triangles.Skip(9).Take(3));
        // An empty list yields null.
        Assert.Null(CurvySplineMeshMaker.CombineMesh(new List<Mesh>()));

        Vector2[] uv = { new Vector2(1, 2) };
        CurvySplineMeshMaker.CheckUvRepeat(ref uv, UVRepeatDirection.noRepeat);
        Assert.Equal(new Vector2(1, 2), uv[0]);
        // Vertical swaps u and v, while noRepeat leaves the coordinates as they are.
        CurvySplineMeshMaker.CheckUvRepeat(ref uv, UVRepeatDirection.Vertical);
        Assert.Equal(new Vector2(2, 1), uv[0]);
    }
}
