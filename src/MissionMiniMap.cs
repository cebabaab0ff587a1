using UnityEngine;

/// <summary>
/// A map view (in game or on the phone): mapContent is moved so a world point sits at its centre.
/// </summary>
public class MissionMiniMap : MonoBehaviour
{
    public Transform mapContent;
    // Map units per world unit.
    public float mapScale = 1;
    // The route drawn on this map.
    public TrafficNavigationPath navigationPath;

    public void DragToPosition(Vector3 worldPosition)
    {
        mapContent.localPosition = new Vector3(-worldPosition.x * mapScale, -worldPosition.z * mapScale, 0);
    }
}
