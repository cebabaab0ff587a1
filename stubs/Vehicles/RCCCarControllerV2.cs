// Stand-in for Realistic Car Controller V2: no physics engine, so the car moves by its Rigidbody's velocity and raises
// wheelAlignAction after it moved each frame.
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RCCCarControllerV2 : MonoBehaviour
{
    public Action wheelAlignAction;

    void Update()
    {
        transform.position += GetComponent<Rigidbody>().velocity * Time.deltaTime;
        if (wheelAlignAction != null) wheelAlignAction();
    }
}
