using UnityEngine;

/// <summary>
/// A parcel of a job, carried from the pickup to the receiver.
/// </summary>
public class Item : MonoBehaviour
{
    public void AttachTo(Transform holder)
    {
        transform.parent = holder;
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
    }
}
