/*
 * Stages the hand-over scene of a delivery job. initGiveThing lights the drop point and loads a
 * passenger, then turns the passenger toward the driver after one second. When the player's
 * vehicle enters the trigger, the motorcycle is halted, the light goes off and the UI hides. A
 * fade then names sendGood to run. sendGood turns the passenger again, starts the driver's
 * hand-over animation to the stand point and switches the camera. destroyPeople removes the
 * passenger afterwards.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class MissionGiveThing : MonoBehaviour {
	
	public RMCRealisticMotorcycleController userCar;
	public PassagerLoader peopleLoader;

	//快递任务需要用的倪
	public GameObject passager;
	public Transform driverStandPoint;

	public GameObject light;

	void Start () {
	
	}
	

	public void initGiveThing()
	{
		light.SetActive (true);
		passager = peopleLoader.loaderPeople ();
		// The one-second delay gives the loaded passenger time before it is turned.
		DOVirtual.DelayedCall(1f, delegate {  SetFaceToMotorDriver();});
	}

	void SetFaceToMotorDriver()
	{
		PassagerSoundEffectTrigger passagerSound 
						= passager.GetComponent<PassagerSoundEffectTrigger> ();
		MotorDriverAnimator userDriver 
						= userCar.GetComponent<MotorDriverAnimator> ();

		// Logs and returns without turning when either component is missing.
		if(passagerSound == null)
		{
			//人物是手动拖入的，可能没有挂载音效脚本
			Debug.LogError("passagerSound is null",gameObject);
			return;
		}

		if(userDriver == null)
		{
			Debug.LogError("userDriver is null",gameObject);
			return;
		}
		
		passagerSound.SetFaceToMotorDriver (userDriver);
	}

	public void destroyPeople()
	{
		if(passager != null)
		{
			Destroy(passager);

			// Clearing the field makes repeated calls harmless.
			passager = null;
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.tag == "Player")
		{
			userCar = CarParkGameRule.instanse.userCar;
			CarParkGameRule.instanse.userPartyBus.SetFirstState(false);
			CarParkGameRule.instanse.followCamera.ChangeCameraByName("Camera1", true);
			userCar.forceStopMotor();
			userCar.GetRigid.velocity = Vector3.zero;
			light.SetActive (false);
			DoFade();
		}
	}
	
	public void sendGood()
	{
		SetFaceToMotorDriver ();

		CarParkGameRule.instanse.userCarDriverAnimator.driverGetOnControl.guyControl
				.motorToSendGood (driverStandPoint, passager.GetComponent<PasserFinalIK> ());
		CarParkGameRule.instanse.changeCameraNoFade(CarParkGameRule.instanse.userCarDriverAnimator.driver.transform, "GiveThingRightCamera");
	}

	//没有加黑的时候因为人物朝向没有变化，所以人物以背影给予，需要添加动态转向功能
	public void DoFade(){
		// sendGood runs after the fade, so the turn and hand-over happen out of view.
		FadeEffect.DoFade (0.2f, this.gameObject, "sendGood", 1f);
		CarParkGameRule.instanse.hideUI();
	}
	
}
