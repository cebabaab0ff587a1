using UnityEngine;

/// <summary>
/// Keeps a part on another (a wheel's mudguard on the wheel): same position and direction.
/// </summary>
public class TransformTrack : MonoBehaviour
{
    public Transform target;

    public void TrackInfo()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
