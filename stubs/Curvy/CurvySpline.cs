// Stand-in for Curvy (FluffyUnderware's spline asset): a spline through its child transforms, Linear or CatmullRom.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment
    {
        public float Distance;   // start of this segment along the spline
        public float Length;
        internal float[] table;  // distance from the segment start at F = i / Steps
    }

    // Control points are the child transforms in order (local space of the spline); an open spline of n points has n - 1 segments.
    // TF 0..1 runs evenly over the segments (segment = floor(TF * count)). Any interpolation but Linear is computed as CatmullRom
    // (TCB at its default 0/0/0 is CatmullRom; Bezier handles are not modelled); end points stand in for their missing neighbours.
    public class CurvySpline : MonoBehaviour
    {
        const int Steps = 20;
        public CurvyInterpolation Interpolation = CurvyInterpolation.CatmullRom;
        List<CurvySplineSegment> segments;
        float length;

        bool Linear { get { return Interpolation == CurvyInterpolation.Linear; } }

        public int ControlPointCount { get { return transform.childCount; } }

        public List<CurvySplineSegment> Segments { get { if (segments == null) Refresh(); return segments; } }

        public float Length { get { if (segments == null) Refresh(); return length; } }

        // Measures the segments again from the control points as they are now.
        public void Refresh()
        {
            segments = new List<CurvySplineSegment>();
            length = 0;
            int n = ControlPointCount - 1;
            for (int i = 0; i < n; i++)
            {
                CurvySplineSegment s = new CurvySplineSegment { Distance = length, table = new float[Steps + 1] };
                Vector3 last = Point(i, 0);
                for (int k = 1; k <= Steps; k++)
                {
                    Vector3 p = Point(i, (float)k / Steps);
                    s.table[k] = s.table[k - 1] + Vector3.Distance(last, p);
                    last = p;
                }
                s.Length = s.table[Steps];
                length += s.Length;
                segments.Add(s);
            }
        }

        // Local position at tf.
        public Vector3 Interpolate(float tf)
        {
            int n = ControlPointCount - 1;
            if (n < 1) return Vector3.zero;
            float f = Locate(tf, n, out int i);
            return Point(i, f);
        }

        // Local direction of travel at tf (normalized).
        public Vector3 GetTangent(float tf)
        {
            int n = ControlPointCount - 1;
            if (n < 1) return Vector3.zero;
            float f = Locate(tf, n, out int i);
            Vector3 p0 = Cp(i - 1), p1 = Cp(i), p2 = Cp(i + 1), p3 = Cp(i + 2);
            if (Linear) return (p2 - p1).normalized;
            return ((p2 - p0) + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (2 * f) + (p1 * 3 - p0 - p2 * 3 + p3) * (3 * f * f)).normalized;
        }

        public float TFToDistance(float tf)
        {
            if (Segments.Count == 0) return 0;
            float f = Locate(tf, segments.Count, out int i);
            float x = f * Steps;
            int k = System.Math.Min((int)x, Steps - 1);
            float[] t = segments[i].table;
            return segments[i].Distance + t[k] + (t[k + 1] - t[k]) * (x - k);
        }

        // 1 at or past Length, 0 at or before the start.
        public float DistanceToTF(float distance)
        {
            if (distance >= Length) return 1;
            if (distance <= 0) return 0;
            int i = segments.FindLastIndex(s => s.Distance <= distance);
            float d = distance - segments[i].Distance;
            float[] t = segments[i].table;
            int k = 0;
            while (k < Steps - 1 && t[k + 1] < d) k++;
            float span = t[k + 1] - t[k];
            float f = (k + (span > 0 ? (d - t[k]) / span : 0)) / Steps;
            return (i + f) / segments.Count;
        }

        float Locate(float tf, int n, out int i)
        {
            float x = Mathf.Clamp01(tf) * n;
            i = System.Math.Min((int)x, n - 1);
            return x - i;
        }

        Vector3 Cp(int i) { return transform.GetChild(Mathf.Clamp(i, 0, ControlPointCount - 1)).localPosition; }

        Vector3 Point(int i, float f)
        {
            Vector3 p0 = Cp(i - 1), p1 = Cp(i), p2 = Cp(i + 1), p3 = Cp(i + 2);
            if (Linear) return p1 + (p2 - p1) * f;
            return (p1 * 2 + (p2 - p0) * f + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (f * f) + (p1 * 3 - p0 - p2 * 3 + p3) * (f * f * f)) * 0.5f;
        }
    }

    public interface ICurvyMetadata { }
}

namespace FluffyUnderware.Curvy.Generator
{
    public class CGModule { }
    public class CGData { }
    public class CGModuleInputSlot { }
    public class CGModuleOutputSlot { }
    public class CGDataRequestParameter { }
}

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController { }
}
