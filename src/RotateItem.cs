using UnityEngine;

/// <summary>
/// The sign over a station; it turns while the car is near (isRun).
/// </summary>
public class RotateItem : MonoBehaviour
{
    public bool isRun;
    // Degrees per second about the up axis.
    public float speed = 90;

    void Update()
    {
        if (isRun)
        {
            transform.Rotate(new Vector3(0, speed * Time.deltaTime, 0));
        }
    }
}
