// Stand-in for the Realistic Motorcycle Controller asset: no physics engine, so the bike moves by its Rigidbody's velocity
// while it can be controlled (the host may also put it somewhere), and Speed (km/h) is the distance it moved this frame.
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RMCRealisticMotorcycleController : MonoBehaviour
{
    public bool canControl = true;
    public float Speed;
    public Action wheelAlignAction;
    Vector3 lastPosition;

    public Rigidbody GetRigid { get { return GetComponent<Rigidbody>(); } }

    void Start()
    {
        lastPosition = transform.position;
    }

    void Update()
    {
        if (canControl) transform.position += GetRigid.velocity * Time.deltaTime;
        else GetRigid.velocity = Vector3.zero;
        Speed = Time.deltaTime > 0 ? Vector3.Distance(lastPosition, transform.position) / Time.deltaTime * 3.6f : 0;
        lastPosition = transform.position;
        if (wheelAlignAction != null) wheelAlignAction();
    }

    // Cuts the engine: the bike stands still from here.
    public void forceStopMotor()
    {
        GetRigid.velocity = Vector3.zero;
        Speed = 0;
        lastPosition = transform.position;
    }
}
