using UnityEngine;

/// <summary>
/// Points a part at a target (a fork at its wheel).
/// </summary>
public class AxisForward : MonoBehaviour
{
    public Transform target;

    public void LookForwardWithAxis()
    {
        transform.LookAt(target.position);
    }
}
