using UnityEngine;

/// <summary>
/// A level's park area where the rider gets off: the bike driving in, while this is enabled, ends
/// that step of the level.
/// </summary>
public class ParkingGetOffArea : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        if (enabled && collider.tag == "Player")
        {
            // The level rule counts the park first, so the done pair is not shown again.
            CarParkLevelRule.instanse.Park(this);
            FindObjectOfType<LevelCreator>().MotorBikeEndGetOff();
        }
    }
}
