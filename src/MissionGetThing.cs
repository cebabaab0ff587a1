/*
 * Stages the pick-up scene of a delivery job. When the player's vehicle triggers it, the
 * motorcycle is halted and the camera is switched. Half a second later a fade is started, which
 * names setPeoplPosition to run. The job type stored at trigger time then picks the bag and item
 * that are spawned. The driver is moved to the animation spot and handed the item. destroyItem
 * later removes that item.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using GameDataEditor;

public class MissionGetThing : MonoBehaviour {
	
	public Transform animationPeoplePosition;
	public ItemsLoader itemLoader;

	public RMCRealisticMotorcycleController userCar;
	public MotorDriverAnimator userCarDriverAnimator;
	public PartyBus userPartyBus;
	
	/// <summary>
	/// Kept between triggetMission and the delayed setPeoplPosition, which needs the job type.
	/// </summary>
	typeId type;
	[ReadOnly]
	public Item item;

	void Start () {
	
	}
	
	public void triggetMission(Transform other, typeId type)
	{
		
		if(other.tag == "Player")
		{
			this.type = type;
			userCar = CarParkGameRule.instanse.userCar;
			userCarDriverAnimator = CarParkGameRule.instanse.userCarDriverAnimator;
			userPartyBus = CarParkGameRule.instanse.userPartyBus;
			

			userPartyBus.SetFirstState (false);
			CarParkGameRule.instanse.followCamera.ChangeCameraByName("Camera1", true);
			userCar.forceStopMotor();
			userCar.GetRigid.velocity = Vector3.zero;
			// The 0.5 s delay lets the stop settle before the fade starts.
			DOVirtual.DelayedCall(0.5f, delegate { FadeEffect.DoFade(0.2f, gameObject, "setPeoplPosition", 1f);});
		}
	}

	public void destroyItem()
	{
		if (item != null) {
			Debug.Log ("destroyItem " + item.gameObject.name);
			Destroy (item.gameObject);
		}
	}

	public void setPeoplPosition()
	{
		Transform driver = userCarDriverAnimator.driver.transform;
		userPartyBus.bagloader.loadBag (type);
		driver.position = animationPeoplePosition.position;
		// Spawns a copy of the type's item, which destroyItem later destroys.
		item = Instantiate(itemLoader.getMissionItem(type).gameObject).GetComponent<Item>();
		userCarDriverAnimator.driverGetOnControl
		.guyControl.missionToMotor(itemLoader.transform, item);
		CarParkGameRule.instanse.changeCameraNoFade(itemLoader.transform.parent, "GiveThingRightCamera");
	}
}
