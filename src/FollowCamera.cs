using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows a target; its child camera rigs are the named views, one active at a time.
/// </summary>
public class FollowCamera : MonoBehaviour
{
    public Transform target;
    public List<GameObject> cameras = new List<GameObject>();
    public string currentCamera;
    // Share of the way to the target closed per second.
    public float followSpeed = 5;

    /// <summary>
    /// immediately: jump to the target now instead of catching up over the next frames.
    /// </summary>
    public void ChangeCameraByName(string cameraName, bool immediately)
    {
        currentCamera = cameraName;
        foreach (GameObject view in cameras)
        {
            view.SetActive(view.name == cameraName);
        }
        if (immediately)
        {
            transform.position = target.position;
        }
    }

    void LateUpdate()
    {
        if (target != null)
        {
            transform.position = Vector3.Lerp(transform.position, target.position, followSpeed * Time.deltaTime);
        }
    }
}
