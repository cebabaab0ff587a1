// The ingame scene's editor tools and scene effects, set up as the scene file stores them; each part also builds on its own
// (under an inactive root, woken after) for the tests.
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public static partial class Scenes
{
    static partial void BuildIngameTools(Transform world)
    {
        // The Car object gets its RCCCarControllerV2 before JointItems runs, because JointItems
        // reads it with GetComponent. The bike is found under world by the name "Bike", and its
        // gameObject is used at once, so it must already exist.
        BuildAdjusters(world);
        BuildDisplayCar(world);
        BuildParenting(world);
        BuildPreviews(world);
        GameObject car = Go("Car", world);
        // The tools sit in a row at x = -100: the display car at z -10, this car at -30, the dance
        // floor at 20 and the planes at 40.
        car.transform.localPosition = new Vector3(-100, 0, -30);
        car.AddComponent<RCCCarControllerV2>();
        // The car's joint items get autoTrackJointItem false and the bike's get true.
        JointItems(car, false);
        JointItems(world.Find("Bike").gameObject, true);
        BuildEffects(world);
        BuildDanceFloor(world);
        BuildPlanes(world);
    }

    // One TransformAdjust per calculation, each on an object at (2, 3, 4), turned 90 degrees about y, scaled (2, 3, 4).
    public static void BuildAdjusters(Transform world)
    {
        Transform group = Go("Adjust", world).transform;
        // Each row holds a name, the property to change, the calculation, the space and the value,
        // and becomes one TransformAdjust.
        var table = new (string, TransformProperties, TransformAdjustCalculation, TransformAdjustSpace, Vector3)[]
        {
            ("AddLocal", TransformProperties.Position, TransformAdjustCalculation.Addition, TransformAdjustSpace.Local, new Vector3(0, 0, 1)),
            ("AddScale", TransformProperties.Scale, TransformAdjustCalculation.Addition, TransformAdjustSpace.Self, new Vector3(1, 1, 1)),
            ("TranslateSelf", TransformProperties.Position, TransformAdjustCalculation.Addition, TransformAdjustSpace.Self, new Vector3(0, 0, 1)),
            ("TranslateWorld", TransformProperties.Position, TransformAdjustCalculation.Addition, TransformAdjustSpace.World, new Vector3(0, 0, 1)),
            ("RotateSelf", TransformProperties.Rotaition, TransformAdjustCalculation.Addition, TransformAdjustSpace.Self, new Vector3(90, 0, 0)),
            ("RotateWorld", TransformProperties.Rotaition, TransformAdjustCalculation.Addition, TransformAdjustSpace.World, new Vector3(90, 0, 0)),
            ("Multiply", TransformProperties.Scale, TransformAdjustCalculation.multiply, TransformAdjustSpace.Self, new Vector3(0.5f, 1, 2)),
            ("Divide", TransformProperties.Position, TransformAdjustCalculation.Divide, TransformAdjustSpace.Local, new Vector3(2, 0, 4)),
            ("SetValue", TransformProperties.Rotaition, TransformAdjustCalculation.SetValue, TransformAdjustSpace.World, new Vector3(0, 30, 0)),
        };
        foreach (var (name, property, calculation, space, value) in table)
        {
            TransformAdjust adjust = Add<TransformAdjust>(name, group);
            adjust.targetProperties = property;
            adjust.targetCaculation = calculation;
            adjust.targetSpace = space;
            adjust.adjustValue = value;
            // Every adjuster starts from the same local pose, so the results of different rows can
            // be compared directly.
            adjust.transform.localPosition = new Vector3(2, 3, 4);
            adjust.transform.localRotation = Quaternion.Euler(0, 90, 0);
            adjust.transform.localScale = new Vector3(2, 3, 4);
        }
    }

    // A car to turn into a display model: its lists say what to strip (an engine type by its short name, one name of no type, one path that is missing).
    public static CreateDisplayCar BuildDisplayCar(Transform world)
    {
        CreateDisplayCar car = Add<CreateDisplayCar>("DisplayCar", world);
        car.transform.localPosition = new Vector3(-100, 0, -10);
        // The Rigidbody and BoxCollider on the root are the two types named in the components list
        // below.
        car.gameObject.AddComponent<Rigidbody>();
        car.gameObject.AddComponent<BoxCollider>();
        Transform body = Add<MeshRenderer>("Body", car.transform).transform;
        Transform headlight = Add<Light>("Headlight", body).transform;
        TransformTrack wheel = Add<TransformTrack>("Wheel", car.transform);
        wheel.target = body;
        wheel.gameObject.AddComponent<SphereCollider>();
        car.components = new List<string> { "Rigidbody", "BoxCollider" };
        // TransformTrack and SphereCollider are both on the Wheel child. Exhaust matches no
        // component added here.
        car.childComponents = new List<string> { "TransformTrack", "SphereCollider", "Exhaust" };
        car.deletedObjectPaths = new List<string> { "Spoiler" };
        // The headlight is a child of Body, not of the car, and is listed together with the Shadow
        // child.
        car.objlist = new List<Transform> { Go("Shadow", car.transform).transform, headlight };
        return car;
    }

    // AwakeChild moves under Holder in Awake keeping its world pose, StartChild in Start keeping its local pose.
    public static void BuildParenting(Transform world)
    {
        Transform parenting = Go("Parenting", world).transform;
        Transform holder = Go("Holder", parenting).transform;
        holder.localPosition = new Vector3(0, 5, 0);
        // Holder sits at local y 5. AwakeChild starts at local x 1 with worldPositionStays true,
        // and StartChild at x 2 with it false.
        foreach (bool inAwake in new[] { true, false })
        {
            SetParentTransform child = Add<SetParentTransform>(inAwake ? "AwakeChild" : "StartChild", parenting);
            child.targetParent = holder;
            child.initInAwake = inAwake;
            child.worldPositionStays = inAwake;
            child.transform.localPosition = new Vector3(inAwake ? 1 : 2, 0, 0);
        }
    }

    // Preview loops over its states, PreviewClamp stops at the ends.
    public static void BuildPreviews(Transform world)
    {
        foreach (bool loop in new[] { true, false })
        {
            AnimatorStatePreview preview = Add<AnimatorStatePreview>(loop ? "Preview" : "PreviewClamp", world);
            preview.targetAnimator = preview.gameObject.AddComponent<Animator>();
            preview.loopStateList = loop;
            // Names and clips are added in step, so the i-th state name and the i-th clip share a
            // name (Idle, Walk, Run).
            foreach (string state in new[] { "Idle", "Walk", "Run" })
            {
                preview.stateNameList.Add(state);
                preview.animationClips.Add(new AnimationClip { name = state });
            }
        }
    }

    // Wheels and the parts that follow them; the lists are stored as GetJointItems fills them.
    public static VehicleJointItems JointItems(GameObject vehicle, bool everyFrame)
    {
        Transform v = vehicle.transform;
        Transform front = Go("FrontWheel", v).transform, rear = Go("RearWheel", v).transform;
        // The wheels sit 0.3 up and one unit before and behind the vehicle's origin.
        front.localPosition = new Vector3(0, 0.3f, 1);
        rear.localPosition = new Vector3(0, 0.3f, -1);
        VehicleJointItems joint = vehicle.AddComponent<VehicleJointItems>();
        joint.autoTrackJointItem = everyFrame;
        // GetComponent gives null for a controller the vehicle lacks, so one of the two fields may
        // stay null; the Car built above gets no motorcycle controller.
        joint.userCar = vehicle.GetComponent<RCCCarControllerV2>();
        joint.userMotorcycle = vehicle.GetComponent<RMCRealisticMotorcycleController>();
        // There is one tracker of each kind: Frame tracks both wheels, Mudguard and Fork follow
        // the front wheel, and Chain runs from the rear wheel to the front.
        joint.centerTracker = new[] { Add<TransformCenterPositionTrack>("Frame", v) };
        joint.centerTracker[0].targets = new[] { front, rear };
        joint.positionTracker = new[] { Add<TransformTrack>("Mudguard", v) };
        joint.positionTracker[0].target = front;
        joint.axisForwardTracker = new[] { Add<AxisForward>("Fork", v) };
        joint.axisForwardTracker[0].target = front;
        joint.lineItemTracker = new[] { Add<LineItemTrack>("Chain", v) };
        joint.lineItemTracker[0].start = rear;
        joint.lineItemTracker[0].end = front;
        return joint;
    }

    public static void BuildEffects(Transform world)
    {
        Add<MeshRenderer>("ColorDoor", world).gameObject.AddComponent<ColorDoor>();
        Add<Light>("DiscoLight", world).gameObject.AddComponent<LightChange>();
        LampCull lamp = Add<LampCull>("Lamp", world);
        lamp.gameObject.AddComponent<MeshRenderer>();
        // The lamp's Projector child is the one stored in its light field.
        lamp.light = Add<Projector>("Projector", lamp.transform);
    }

    // A dancer above the floor beside a path whose last leg climbs one unit; Walk sends it along the path.
    public static DancePeople BuildDanceFloor(Transform world)
    {
        Transform floor = Go("DanceFloor", world).transform;
        floor.localPosition = new Vector3(-100, 0, 20);
        BoxCollider ground = Add<BoxCollider>("Ground", floor);
        // The ground box is 1 thick with its centre at y -0.5, so its top is at the floor's y 0,
        // and it spans 20 by 20.
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(20, 1, 20);
        Transform path = Go("Path", floor).transform;
        // The first leg runs 4 along z on the flat; the second runs 2 along z while rising 1.
        Vector3[] at = { new Vector3(0, 0, 0), new Vector3(0, 0, 4), new Vector3(0, 1, 6) };
        Transform[] points = new Transform[at.Length];
        for (int i = 0; i < at.Length; i++)
        {
            points[i] = Go("P" + i, path).transform;
            points[i].localPosition = at[i];
        }
        DancePeople dancer = Add<DancePeople>("Dancer", floor);
        dancer.gameObject.AddComponent<Animator>();
        // The dancer starts 2 above the ground's top and 3 to the side of the path's line at x 0.
        dancer.transform.localPosition = new Vector3(-3, 2, 0);
        // Each press passes the same array of three points, in order from P0 to P2.
        Btn("Walk", floor, () => dancer.WalkToTarget(points));
        return dancer;
    }

    // Plane makers over one outline, one per extrusion mode, and two that fail: a spline of one point, an empty range.
    public static void BuildPlanes(Transform world)
    {
        Transform planes = Go("Planes", world).transform;
        planes.localPosition = new Vector3(-100, 0, 40);
        // The outline has five control points on the xz plane, reaching from x 0 to 6 and z 0 to
        // 6. Dot has just one control point.
        CurvySpline outline = Spline("Outline", planes, new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(6, 0, 3), new Vector3(4, 0, 6), new Vector3(0, 0, 6));
        CurvySpline dot = Spline("Dot", planes, Vector3.zero);
        // The extrusion parameter differs by mode: 1, 0.1, 2 and 20. The range is 0 to 1, except
        // Adaptive at 0.25 to 0.75 and EmptyRange, whose from (0.8) lies past its to (0.2).
        Plane("SegmentPoint", planes, outline, MeshSegmentExtrusion.SegmentPoint, 1, 0, 1, NormalDirection.Front);
        Plane("FixedF", planes, outline, MeshSegmentExtrusion.FixedF, 0.1f, 0, 1, NormalDirection.Both);
        Plane("FixedDistance", planes, outline, MeshSegmentExtrusion.FixedDistance, 2, 0, 1, NormalDirection.Back);
        Plane("Adaptive", planes, outline, MeshSegmentExtrusion.Adaptive, 20, 0.25f, 0.75f, NormalDirection.Front);
        Plane("OnePoint", planes, dot, MeshSegmentExtrusion.SegmentPoint, 1, 0, 1, NormalDirection.Front);
        Plane("EmptyRange", planes, outline, MeshSegmentExtrusion.SegmentPoint, 1, 0.8f, 0.2f, NormalDirection.Front);
    }

    static CurvySpline Spline(string name, Transform parent, params Vector3[] controlPoints)
    {
        CurvySpline spline = Add<CurvySpline>(name, parent);
        for (int i = 0; i < controlPoints.Length; i++)
            Go("CP" + i, spline.transform).transform.localPosition = controlPoints[i];
        return spline;
    }

    static void Plane(string name, Transform parent, CurvySpline spline, MeshSegmentExtrusion extrusion, float parameter, float from, float to, NormalDirection faces)
    {
        CurvySplinePlaneMaker maker = Add<CurvySplinePlaneMaker>(name, parent);
        // Reset runs before any field is set, so the values assigned after it are the ones that
        // remain.
        maker.Reset();
        maker.targetCurvySpline = spline;
        maker.Extrusion = extrusion;
        maker.ExtrusionParameter = parameter;
        maker.FromTF = from;
        maker.ToTF = to;
        maker.normalDirection = faces;
    }
}
