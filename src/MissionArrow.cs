/*
 * Each late frame, moves the arrow to target's position and turns it level toward lookTarget. It
 * hides the arrow by scaling it to zero when lookTarget is missing, the GPS is released, show is
 * false, or the flat distance is under 20 or over 50000.
 */
using UnityEngine;

public class MissionArrow : MonoBehaviour {
	public GpsSystem gpsSystem;
	public Transform target;
	public Transform lookTarget;
	public Vector3 angleOffset;
	public float value1 = 15f;
	public float value2 = 20;
	public Material arrowMat;
	public bool show = true;

	Vector3 point=new Vector3(0,0,0);
	Vector3 point2=new Vector3(0,0,0);

	void Start () {
	
	}
	
	public void ChangeColor(Color color){
		arrowMat.SetColor ("_Color", color);
	}

	public void addTarget(Transform target){
		lookTarget = target;
	}
	public void removeTarget(){
		lookTarget = null;
	}

	void LateUpdate () {
		if (lookTarget == null || (gpsSystem!=null&&gpsSystem.isReleaseGps)) {
			transform.localScale = new Vector3(0,0,0);
			return;
		}
		transform.position = target.position;
		transform.LookAt (lookTarget.transform.position);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		transform.Rotate (angleOffset);

		point = lookTarget.transform.position;
		point.y = transform.position.y;
		if (Vector3.Distance (point, transform.position) < 20||Vector3.Distance(point,transform.position)>50000) {
			transform.localScale = new Vector3(0,0,0);
		} else {
			transform.localScale = new Vector3(1,1,1);
		}

		if (show == false) {
			transform.localScale = new Vector3(0,0,0);
		}

		point = target.forward;
		point.y = 0;
		point = point.normalized;
		point2 = transform.forward;
		point2.y = 0;
		point2 = point2.normalized;
		// Example: target and arrow forwards at 90 degrees give curAngle 0, value 0, an x tilt of
		// 0 and a z tilt of value2. The new offset only takes effect through Rotate on the next
		// frame.
		float curAngle = Vector3.Angle (point, point2)-90;
		float value = Mathf.Abs (curAngle) / 90f;
		angleOffset.x = value * value1;

		angleOffset.z =(1-value)*value2;
	}
}
