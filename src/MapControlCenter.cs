/*
 * Switches job markers between three looks: offered (shown, no received mark, still), taken
 * (shown, mark on, pulsing) and withdrawn (hidden). Other code reaches it through the static
 * single, and it can centre the phone map on the player's bike.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the job markers on the maps: offered, taken, or gone.
/// </summary>
public class MapControlCenter : MonoBehaviour
{
    public static MapControlCenter single;

    public int MaxMissionNum;
    public MissionMiniMap ingameMap;
    public MissionMiniMap mobileMap;

    void Awake()
    {
        // The last instance to wake is the one single points to.
        single = this;
    }

    public void haveMissionNoIsReceived(MapPoint point)
    {
        point.gameObject.SetActive(true);
        MissionControlCenter.ToggleItem(point.receivedMark, false);
        point.ToggleMapPointTween(false);
    }

    /// <summary>
    /// The taken job's marker shows its received mark and pulses.
    /// </summary>
    public void receiveMissionPoint(MapPoint point)
    {
        point.gameObject.SetActive(true);
        MissionControlCenter.ToggleItem(point.receivedMark, true);
        point.ToggleMapPointTween(true);
    }

    public void noSendMissionPoint(MapPoint point)
    {
        // Turning the pulse off first resets the scale to one, so the marker is hidden at normal
        // size.
        point.ToggleMapPointTween(false);
        point.gameObject.SetActive(false);
    }

    public void giveUpMissionPoint(List<MissionBaseNode> missions)
    {
        foreach (MissionBaseNode mission in missions)
        {
            // Given-up jobs stay on the map as offered.
            haveMissionNoIsReceived(mission.mappingMapPoint);
        }
    }

    public void autoDragPlayerPosition()
    {
        mobileMap.DragToPosition(CarParkGameRule.instanse.userCar.transform.position);
    }
}
