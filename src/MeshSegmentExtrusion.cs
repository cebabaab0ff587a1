/// <summary>
/// How CurvySplineMeshMaker samples a spline: fixed tf steps, fixed distance steps, a step each
/// time the tangent turns by the parameter (degrees), or the segment starts.
/// </summary>
public enum MeshSegmentExtrusion
{
    FixedF,
    FixedDistance,
    Adaptive,
    SegmentPoint
}
