using UnityEngine;

/// <summary>
/// A place on the road where a level marker can stand, facing along the road.
/// </summary>
public class MotorMissionPoint : MonoBehaviour
{
}
