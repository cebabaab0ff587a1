using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The points of a map where level markers can be placed, and the prefabs of those markers.
/// </summary>
public class LevelMap : MonoBehaviour
{
    public List<MotorMissionPoint> motorMissionPointList = new List<MotorMissionPoint>();

    public GameObject finalPointPrefab;
    public GameObject motorGetOnAreaPrefab;
    public GameObject motorGetOffAreaPrefab;
    public GameObject carStartPointPrefab;

    // A park area lies this far to the right of its mission point, beside the road.
    public float parkAreaOffset = 2;

    /// <summary>
    /// A new list of the points farther than minDistance and at most maxDistance from center; all
    /// points when center is null. minDistance leaves out the point a marker at center was made
    /// from (it lies parkAreaOffset away).
    /// </summary>
    public List<MotorMissionPoint> GetAvailableMotorMissionPointList(List<MotorMissionPoint> points, Transform center, float maxDistance, int minDistance)
    {
        List<MotorMissionPoint> result = new List<MotorMissionPoint>();
        foreach (MotorMissionPoint point in points)
        {
            if (center == null)
            {
                result.Add(point);
                continue;
            }
            float distance = Vector3.Distance(point.transform.position, center.position);
            if (distance > minDistance && distance <= maxDistance)
            {
                result.Add(point);
            }
        }
        return result;
    }

    public Vector3 MissionPointPositionToParkAreaPosition(MotorMissionPoint point)
    {
        return point.transform.TransformPoint(new Vector3(parkAreaOffset, 0, 0));
    }
}
