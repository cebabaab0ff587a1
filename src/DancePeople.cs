/*
 * Plays a dance animation until WalkToTarget sends the character along a path of points. Update
 * turns it toward the current point on the yaw axis only and moves it forward at one unit per
 * second. On the last leg it also rises and switches to an uphill walk. Once past the final point
 * it stops and deactivates itself.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour {
    public string[] danceArray;

    public Transform[] walkPoints;

    public int nowPoint;

    public bool walkToTarget;
    // Use this for initialization
    void Start()
    {
        PlayDance();
    }

    void PlayDance()
    {
        // Layer -1 with a random normalized start time between 0 and 0.9 keeps several dancers out
        // of step.
        GetComponent<Animator>().Play("dance", -1, Random.Range(0f, 0.9f));
    }
    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);
        // If the character is already on the positive local x side of the last point, it skips
        // straight to the second-to-last point. Otherwise it is snapped to the first point's x and
        // z and dropped onto whatever the downward ray hits. In that branch nowPoint keeps its
        // current value.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
            
        }
        else {
            transform.position = new Vector3(walkPoints[0].position .x,transform.position.y, walkPoints[0].position.z) ;
            RaycastHit hit;
            if (Physics.Raycast(transform.position, -transform.up, out hit))
            {
                transform.position = hit.point;
            }
        }
    }
    
    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }

    // Update is called once per frame
    void Update () {
        if (walkToTarget)
        {
            // Forward is pointed at the target only to read the yaw; the old rotation is then
            // restored and turned toward that yaw-only rotation at 300 degrees per second, so the
            // body stays upright.
            Quaternion nowRotation = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;

            Vector3 targetEuler = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = nowRotation;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetEuler), 300 * Time.deltaTime);
            transform.Translate(0, 0, 1 * Time.deltaTime);

            if (nowPoint == walkPoints.Length-1)
            {
                // On the final leg it climbs 0.5 units per second on top of the forward motion.
                transform.Translate(0, 0.5f * Time.deltaTime,0) ;
            }

            // The distance test uses x and z only, so height differences from the climb or the
            // ground snap do not block arrival within 0.3 units.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if (nowPoint == walkPoints.Length - 1)
                {
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }
                // Stopping as soon as nowPoint passes the last index keeps Update from reading
                // walkPoints out of range.
                if( nowPoint == walkPoints .Length)
                {
                    walkToTarget = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
