using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One route of the GPS, from a moving start (the bike) to a job's place.
/// </summary>
public class TrafficNavigationPath : MonoBehaviour
{
    public Transform from;
    public Transform to;
    public List<Vector3> points = new List<Vector3>();
    public float length;

    /// <summary>
    /// Recomputes the route from where both ends stand now.
    /// </summary>
    public void FreshPathNavigation()
    {
        points = GpsControlCenter.GetRoute(from.position, to.position);
        length = GpsControlCenter.single.getNavigationDistance(from, to);
    }
}
