using FluffyUnderware.Curvy;
using UnityEngine;

/// <summary>
/// The spline calls the mesh makers need, in one place: positions and direction at a tf.
/// </summary>
public static class CurvySplineAdapter
{
    public static Vector3 LocalPosition(CurvySpline spline, float tf)
    {
        return spline.Interpolate(tf);
    }

    public static Vector3 WorldPosition(CurvySpline spline, float tf)
    {
        return spline.transform.TransformPoint(spline.Interpolate(tf));
    }

    /// <summary>
    /// World direction of travel at tf.
    /// </summary>
    public static Vector3 TfToForward(CurvySpline spline, float tf)
    {
        return spline.transform.TransformDirection(spline.GetTangent(tf));
    }

    /// <summary>
    /// Measures the spline again from its control points as they are now.
    /// </summary>
    public static void ForceRefresh(CurvySpline spline)
    {
        spline.Refresh();
    }
}
