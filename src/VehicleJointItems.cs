/*
 * Keeps a vehicle's attached joint items aligned by collecting its car and motorcycle controllers
 * and the tracker components under it, then running each tracker's alignment. Alignment runs every
 * frame while autoTrackJointItem is set, and also whenever a found controller raises its
 * wheelAlignAction. GetJointItems fills the arrays, either from the context menu or through Reset
 * in the editor.
 */
using UnityEngine;

//管理车辆的关节对象
public class VehicleJointItems : MonoBehaviour
{
	public RCCCarControllerV2 userCar;
	public RMCRealisticMotorcycleController userMotorcycle;
	public TransformCenterPositionTrack[] centerTracker;
	public TransformTrack[] positionTracker;
	public AxisForward[] axisForwardTracker;
	public LineItemTrack[] lineItemTracker;
	//每一帧矫正关节
	public bool autoTrackJointItem = true;

	public void Reset()
	{
		GetJointItems();
	}

	[ContextMenu("GetJointItems")]
	public void GetJointItems()
	{
		userCar = gameObject.GetComponent<RCCCarControllerV2>();
		userMotorcycle = gameObject.GetComponent<RMCRealisticMotorcycleController>();
		centerTracker = gameObject.GetComponentsInChildren<TransformCenterPositionTrack>();
		positionTracker = gameObject.GetComponentsInChildren<TransformTrack>();
		axisForwardTracker = gameObject.GetComponentsInChildren<AxisForward>();
		lineItemTracker = gameObject.GetComponentsInChildren<LineItemTrack>();
	}

	// Use this for initialization
	void Start()
	{
		// Only controllers found by GetJointItems are subscribed, so either vehicle type can
		// trigger alignment when it aligns its wheels.
		if (userCar != null)
		{
			userCar.wheelAlignAction += JointItemWheelAlign;
		}


		if (userMotorcycle != null)
		{
			userMotorcycle.wheelAlignAction += JointItemWheelAlign;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (autoTrackJointItem)
		{
			JointItemWheelAlign();
		}
	}

	[ContextMenu("JointItemWheelAlign")]
	public void JointItemWheelAlign()
	{
		// Groups run in a fixed order: centering, then position and direction, then axis
		// direction, then line refresh. Null slots, such as destroyed components, are skipped.
		for (int i = 0; i < centerTracker.Length; i++)
		{
			if (centerTracker[i] != null)
			{
				//整体居中
				centerTracker[i].TrackCenterPosition();
			}
		}

		for (int i = 0; i < positionTracker.Length; i++)
		{
			if (positionTracker[i] != null)
			{
				//矫正位置和方向
				positionTracker[i].TrackInfo();
			}
		}

		for (int i = 0; i < axisForwardTracker.Length; i++)
		{
			if (axisForwardTracker[i] != null)
			{
				//矫正方向
				axisForwardTracker[i].LookForwardWithAxis();
			}
		}

		for (int i = 0; i < lineItemTracker.Length; i++)
		{
			if (lineItemTracker[i] != null)
			{
				lineItemTracker[i].FreshLine();
			}
		}
	}
}
