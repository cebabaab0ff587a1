using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the routes of the jobs. The city is a street grid, so a route runs along x first and then
/// along z: its length is |dx| + |dz| on the ground.
/// </summary>
public class GpsControlCenter : MonoBehaviour
{
    public static GpsControlCenter single;

    public TrafficNavigationPath currentNavigationPath;
    // The map the current route is drawn on.
    public MissionMiniMap navigationMap;

    void Awake()
    {
        single = this;
    }

    public static List<Vector3> GetRoute(Vector3 from, Vector3 to)
    {
        return new List<Vector3> { from, new Vector3(to.x, from.y, from.z), to };
    }

    public float getNavigationDistance(Transform from, Transform to)
    {
        Vector3 offset = to.position - from.position;
        return Mathf.Abs(offset.x) + Mathf.Abs(offset.z);
    }

    /// <summary>
    /// Replaces the owner's route with a new one from "from" to "to".
    /// </summary>
    public void changeNavigationPoint(MissionBaseNode owner, Transform from, Transform to)
    {
        deletenavigationPath(owner);
        TrafficNavigationPath path = new GameObject("NavigationPath").AddComponent<TrafficNavigationPath>();
        path.transform.parent = transform;
        path.from = from;
        path.to = to;
        path.FreshPathNavigation();
        owner.path = path;
    }

    public void changeNavigationMap(MissionMiniMap map)
    {
        if (navigationMap != null)
        {
            navigationMap.navigationPath = null;
        }
        navigationMap = map;
        map.navigationPath = currentNavigationPath;
    }

    public void deletenavigationPath(MissionBaseNode owner)
    {
        deletenavigationPath(owner.path);
        owner.path = null;
    }

    public void deletenavigationPath(TrafficNavigationPath path)
    {
        if (path == null)
        {
            return;
        }
        if (currentNavigationPath == path)
        {
            currentNavigationPath = null;
        }
        Destroy(path.gameObject);
    }
}
