using UnityEngine;

/// <summary>
/// A level's park area where the rider gets on: the bike driving in, while this is enabled, ends
/// that step of the level.
/// </summary>
public class ParkingGetOnArea : MonoBehaviour
{
    void OnTriggerEnter(Collider collider)
    {
        if (enabled && collider.tag == "Player")
        {
            FindObjectOfType<LevelCreator>().MotorBikeEndGetOn(this);
        }
    }
}
