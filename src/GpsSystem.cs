using UnityEngine;

/// <summary>
/// The player's GPS; while released the mission arrow is hidden.
/// </summary>
public class GpsSystem : MonoBehaviour
{
    public bool isReleaseGps;
}
