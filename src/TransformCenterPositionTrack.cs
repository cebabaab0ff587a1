using UnityEngine;

/// <summary>
/// Keeps a part at the centre of the parts it joins.
/// </summary>
public class TransformCenterPositionTrack : MonoBehaviour
{
    public Transform[] targets;

    public void TrackCenterPosition()
    {
        Vector3 sum = Vector3.zero;
        foreach (Transform target in targets)
        {
            sum = sum + target.position;
        }
        transform.position = sum / targets.Length;
    }
}
