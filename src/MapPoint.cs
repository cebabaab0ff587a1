using UnityEngine;

/// <summary>
/// A job's marker on the map; receivedMark shows while the job is taken.
/// </summary>
public class MapPoint : MonoBehaviour
{
    public GameObject receivedMark;
    public bool isTween;
    public float tweenSpeed = 6;

    public void ToggleMapPointTween(bool isOn)
    {
        isTween = isOn;
        transform.localScale = Vector3.one;
    }

    void Update()
    {
        // Pulses between 1 and 1.4 times its size.
        if (isTween)
        {
            float scale = 1.2f + 0.2f * (float)System.Math.Sin(Time.time * tweenSpeed);
            transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
