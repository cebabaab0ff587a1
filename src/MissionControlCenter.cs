/*
 * Manages the game's job offers. A timer loop picks random jobs, links each to a destination,
 * prices it and pushes it to the player's phone. Two lists hold the state: missionList holds jobs
 * that can still be offered, and mobileMissionList holds jobs now on the phone. Awake sets the
 * static single instance and restores the completed-job count. Start creates both lists and may
 * place the player's car at a spawn point. The timer only starts once StartSendMissionMessage is
 * called. Accepting, giving up, completing or deleting a job updates the GPS path, the mission
 * arrow and the visibility of garage jobs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using GameDataEditor;

public class MissionControlCenter : MonoBehaviour {

	/// <summary>
	/// The saved "CarSpawnPointIndex" is an index into this list, so reordering it changes which
	/// point a saved value selects.
	/// </summary>
	public List<CarSpawnPoint> carSpawnPointList = new List<CarSpawnPoint> ();

	/// <summary>
	/// missionList is the pool of offers; entries found to repeat a phone job are removed from it
	/// for good by the timer loop.
	/// </summary>
	public List<MissionBaseNode> missionList;
	/// <summary>
	/// The timer and the ad-job path only add here while the count is below maxMissionNum.
	/// </summary>
	public List<MissionBaseNode> mobileMissionList;
	public List<MissionTargetNode> missionTargetList;

	/// <summary>
	/// With the default of 4, the first four timed sends must be non-garage jobs; only after that
	/// can the timer deliver a garage job.
	/// </summary>
	public int garageMissionStartLmitCount = 4 ;
	int garageMissionStartCurrentCount = 0 ;

	public GoGarageMission[] garageMissionList;

	public bool doingMisson = false;
	/// <summary>
	/// Seconds between timer ticks.
	/// </summary>
	public float perSendMessageTime = 120;

	public int maxMissionNum = 4;

	[ReadOnly]
	public MissionBaseNode preSelectMission;
	
	public MissionBaseNode currentMission;

	public static MissionControlCenter single;

	public MissionMobileSystem mobileSystem;

	public List<Sprite> missionIconList;

	public GameObject spawnPoints;

	[Header("任务奖励系数")]
	public int missionFixFactor = 2500;

	[Header("任务最低奖励")]
	public int missionMinReward = 1000;

	[Header("任务基础奖励")]
	public int missionBaseReward = 1000;

	[Header("获得任务的基础范围")]
	public int baseDistance = 150;

	[Header("特殊任务基础奖励--看广告")]
	public int missionSpecialReward = 7000;

	//任务统计
	//总完成任务数量
	public int totalMissionCount = 0;

	bool needSendMessageFlag = false;
	bool initedMissionList = false;
	void Awake()
	{
		// Assigned in Awake, before any Start runs, so the static SaveSpawnPointIndex and other
		// scripts can reach this instance.
		single = this;
		spawnPoints.SetActive (false);
		// Falls back to the inspector value when nothing is saved.
		totalMissionCount = PlayerPrefs.GetInt("totalMissionCount", totalMissionCount);
	}

	void Start () {
		missionList = new List<MissionBaseNode> ();
		mobileMissionList = new List<MissionBaseNode> ();
		if(!ModeInfo.GetSington().IsInLevelMode)
		{
			// Spawn points and timed offers are only enabled outside level mode, and only when the
			// FirstEnterInGame flag is 1 or free mode is on.
			if(PlayerPrefs.GetInt("FirstEnterInGame", 0) == 1 || ModeInfo.GetSington().IsInFreeMode)
			{
				spawnPoints.SetActive (true);
				needSendMessageFlag = true;
				getSpawnPoint ();
			}
		}

	}

	public void StartSendMissionMessage()
	{
		// The coroutine is started by its name string, so it must match sendMessage.
		// initedMissionList is set either way, which enables the quick first offer in addMission.
		if(needSendMessageFlag)
		{
			StartCoroutine ("sendMessage");
		}
		initedMissionList = true;
	}

	public void getSpawnPoint()
	{
		//从PlayPrefs中读取，如果没有，则随机
		int spawnPointIndex = PlayerPrefs.GetInt ("CarSpawnPointIndex", -1);
		// -1 means no point was saved, so a random index in [0, Count) is used.
		if (spawnPointIndex == -1) {
			spawnPointIndex = UnityEngine.Random.Range (0, carSpawnPointList.Count);
		}
		CarParkGameRule.instanse.spawnPoint = carSpawnPointList [spawnPointIndex];
		carSpawnPointList [spawnPointIndex].init ();
	}

	public static void SaveSpawnPointIndex()
	{
		if(single != null && CarParkGameRule.instanse.userCar != null)
		{
			// Saves the spawn point nearest to the player's car, so the next session starts there.
			int targetIndex = single.GetNearstSpawnPointIndex (CarParkGameRule.instanse.userCar.transform.position);
			SaveSpawnPointIndex (targetIndex);
		}
	}

	public static void SaveSpawnPointIndex(int taragetIndex)
	{
		Debug.Log ("SetNearstSpawnPointIndex : " + taragetIndex);
		PlayerPrefs.SetInt ("CarSpawnPointIndex", taragetIndex);
	}

	//找到最近的小车出生点
	//根据游戏中汽车的位置寻找
	public int GetNearstSpawnPointIndex(Vector3 carPosition)
	{
		// Stays -1 when the list is empty.
		int targetIndex = -1;
		float targetDistance = float.MaxValue;
		Vector3 tempDriection = Vector3.zero;
		for (int index = 0; index < carSpawnPointList.Count; index++) {
			tempDriection = carPosition - carSpawnPointList [index].transform.position;
			// Dropping y measures distance on the ground plane. For example, a car at (10,5,0) and
			// a point at (13,0,4) are 5 apart.
			tempDriection.y = 0;
			if(tempDriection.magnitude < targetDistance)
			{
				targetIndex = index;
				targetDistance = tempDriection.magnitude;
			}
		}
		return targetIndex;
	}

	public void initMissionIcons()
	{
		MissionBaseNode[] allMissions = FindObjectsOfType<MissionBaseNode> ();
		for (int i = 0; i< allMissions.Length; i++) {
			// The icon is chosen by casting the type enum to an index, so missionIconList must
			// follow the typeId order.
			allMissions[i].missionIcon = missionIconList[(int)allMissions[i].type];
		}
		// FindObjectsOfType only returns active objects, so the map's count covers active jobs
		// only.
		MapControlCenter.single.MaxMissionNum = allMissions.Length;
	}
	
	public void initgarageMissions()
	{
		garageMissionList = FindObjectsOfType<GoGarageMission> ();
		//level模式下需要隐藏，gmae1.x因为是在跑酷地图中上班，所以不用隐藏
		//主线模式下不隐藏
		if(ModeInfo.GetSington().IsInLevelMode)
			toggleGarageMissions (false);
	}

	public void toggleGarageMissions(bool isshow)
	{
		for (int i = 0; i < garageMissionList.Length; i ++) {
			garageMissionList[i].gameObject.SetActive(isshow);
		}
	}

	public void sendMessageInGuide(MissionBaseNode missionNode, string targetName = "", int fixreward = 0){
		sendFixMissionMessage (missionNode, targetName, fixreward);
	}


	//发送固定任务
	public void sendFixWatchADMissionMessage ()
	{
		// At most one movie job can be on the phone at a time. A movie job already listed is
		// preferred over picking a new one.
		if (mobileMissionList.Count < maxMissionNum && !mobileMissionList.Exists(m => m.type == typeId.movie)) {
			for (int i = 0; i < missionList.Count; i++) {
				//任务类型里有对应的任务
				if (missionList [i].type == typeId.movie) {
					sendFixMissionMessage (missionList [i]);
					return;
				}
			}

			//随机创建广告任务
			WatchAdMission[] watchADList = FindObjectsOfType<WatchAdMission> ();
			// Picks a random active WatchAdMission and adds it to missionList, so later calls find
			// it in the list.
			int randomWatchADListIndex = UnityEngine.Random.Range (0, watchADList.Length);
			missionList.Add (watchADList [randomWatchADListIndex]);
			sendFixMissionMessage (watchADList [randomWatchADListIndex]);
		}
	}

	//发送固定的任务                             
	public void sendFixMissionMessage(MissionBaseNode missionNode)
	{
		// This overload checks neither the phone limit nor duplicates; callers have to do that.
		mobileMissionList.Add(missionNode);
		//send missiontarget
		randomGiveMissionTarget(missionNode);
		//send message
		mobileSystem.receiveMessage(missionNode);
		//if low ,show message mission
		if(missionNode.missionGrade == MissionGrade.low)
		{
			// Only low-grade jobs are shown in the world right away; other grades wait to be
			// accepted.
			missionNode.showMission();
		}
	}

	public void sendFixMissionMessage(MissionBaseNode missionNode, string targetName, int fixReward = 0)
	{
		mobileMissionList.Add(missionNode);
		// An empty name gives a random target. Otherwise every target with that name is linked in
		// turn, so if several match, the last one wins.
		if (targetName == string.Empty) {
			randomGiveMissionTarget (missionNode);
		} else {
			for(int i = 0; i< missionTargetList.Count; i++)
			{
				if(missionTargetList[i].targetName == targetName)
				{
					missionNode.missionTarget = missionTargetList[i];
					missionTargetList[i].missionStart = missionNode;
					float distance = GpsControlCenter.single.getNavigationDistance(missionNode.transform, missionTargetList[i].transform);
					missionNode.missionReward = calculateMissionReward(distance);
					missionNode.missionDistance = (int)distance;
				}
			}
		}
		// A non-zero fixReward replaces whatever reward was computed.
		if (fixReward != 0) {
			missionNode.missionReward = fixReward;
		}
		//send message
		mobileSystem.receiveMessage(missionNode);
		//if low ,show message mission
		if(missionNode.missionGrade == MissionGrade.low)
		{
			missionNode.showMission();
		}
	}

	IEnumerator sendMessage()
	{
		while(true)
		{
			// An offer is only made when no job is in progress, offers exist and the phone has
			// room.
			if(!doingMisson && missionList.Count > 0 && mobileMissionList.Count < maxMissionNum)
			{
				MissionBaseNode missionNode;
				// Draws until a non-repeating job is found. For example, with three offers of
				// which two repeat phone jobs, those two are removed, and the loop either lands on
				// the third or empties the list.
				while (true){
					int randomIndex = UnityEngine.Random.Range(0,missionList.Count);
					MissionGrade missionGrade = missionList[randomIndex].missionGrade;
					missionNode = missionList[randomIndex];
					// High and medium jobs block on any phone job of the same grade and type,
					// whatever its id.
					bool isSpecialMission = missionGrade == MissionGrade.high || missionGrade == MissionGrade.medium;
					if (findRepeatMission (missionGrade, missionNode.type, missionNode.id, isSpecialMission)){
						missionList.Remove(missionNode);
						if (missionList.Count == 0){
							break;
						}
					} else{
						break;
					}
				}

				// Guards the case where the draw loop emptied the list, leaving missionNode
				// pointing at a removed job.
				if (missionList.Count > 0){
					//无论是在Level模式（跑酷地图中）还是Game1.x模式（每日任务，开始就在地图上上班）
					//都需要动态添加Garage任务

					//ad任务。如果视频SDK没有启动，则不添加
					if(missionNode.type != typeId.movie || SDKManager.Instance().IsRewardAdReady()){
						if(missionNode.type != typeId.garage || garageMissionStartCurrentCount >= garageMissionStartLmitCount){
							if(garageMissionStartCurrentCount < garageMissionStartLmitCount)
							{
								garageMissionStartCurrentCount ++;
							}
							mobileMissionList.Add(missionNode);
							
							//send missiontarget
							randomGiveMissionTarget(missionNode);
							
							//send message
							mobileSystem.receiveMessage(missionNode);//mobile显示未领取的mission	
							
							//if low ,show message mission
							if(missionNode.missionGrade == MissionGrade.low)
							{	
								missionNode.showMission ();
							}
						} else {
							Debug.LogError ("Garage Mission Limit : " + garageMissionStartCurrentCount + " -> Target Count " + garageMissionStartLmitCount);
						}
					}
				}
			}
			// The first check runs as soon as the coroutine starts; later checks follow every
			// perSendMessageTime seconds.
			yield return new WaitForSeconds (perSendMessageTime);
		}
	}

	//没有重复的任务存在
	public virtual bool findRepeatMission(MissionGrade missionGrade, typeId type, int missionId, bool isSpecial){
		// An empty phone can hold no repeat.
		if (mobileMissionList.Count <= 0){
			return false;
		}
		for (int i = 0; i < mobileMissionList.Count; ++i){
			MissionBaseNode missionNode =  mobileMissionList[i];
			//任务等级和类型统一
			if (missionNode.missionGrade == missionGrade 
			    && missionNode.type == type){
				//是特殊任务----随机任务
				if (isSpecial || missionNode.id == missionId) {
					// A match needs the same grade and type, plus either a special job or an equal
					// id.
					return true;
				}	
			}
		}
		return false;
	}

	public void addMission(MissionBaseNode missionNode)
	{
		// Adding a job that is already listed does nothing.
		if(!missionList.Contains(missionNode))
		{
			missionList.Add(missionNode);
			// When the phone is empty and offers are ready, a new low-grade job is offered after
			// one second instead of waiting for the timer, if it is still listed and not yet on a
			// phone that has room.
			if(missionNode.missionGrade == MissionGrade.low && mobileMissionList.Count == 0 && initedMissionList == true)
			{
				DOVirtual.DelayedCall(1f, delegate{
					if (missionList.Contains(missionNode) && !mobileMissionList.Contains(missionNode) && mobileMissionList.Count < maxMissionNum)
						sendFixMissionMessage(missionNode);
				});
			}
		}
	}

	public void removeMission(MissionBaseNode missionNode)
	{
		// Jobs already received stay in missionList.
		if(!missionNode.isReceived)
		{
			missionList.Remove(missionNode);
		}
	}

	public void recieveMission()
	{
		// currentMission must be set before this is called. The other phone jobs are hidden, and
		// only the current one drives the GPS.
		currentMission.showMission();
		for(int i = 0; i < mobileMissionList.Count; i++)
		{
			if(mobileMissionList[i] != currentMission)
				mobileMissionList[i].hideMission();
			else
			{
				//点击任务刷新导航
				GpsControlCenter gpsCenter = GpsControlCenter.single;
				gpsCenter.changeNavigationPoint(currentMission, CarParkGameRule.instanse.userCar.transform, currentMission.transform);
				gpsCenter.currentNavigationPath = currentMission.path;
				gpsCenter.currentNavigationPath.FreshPathNavigation();
				gpsCenter.changeNavigationMap(MapControlCenter.single.mobileMap);
			}
		}

		//设置任务箭头指向当前任务
		CarParkGameRule.instanse.missionArrow.addTarget (currentMission.transform);

		//隐藏gmae1.x在地图上班的任务，因为点击任务后会把animation场景传送到跑酷地图中。
		toggleGarageMissions (false);

		currentMission.gameObject.SetActive (true);
	}

	public void deleteMission(MissionBaseNode missionNode)
	{
		// Removes the job's GPS path and drops it from both lists.
		missionNode.deleteMission();
		GpsControlCenter.single.deletenavigationPath(missionNode);
		missionList.Remove(missionNode);
		mobileMissionList.Remove(missionNode);
	}

	public void giveUpMission()
	{
		GpsControlCenter gpsCenter = GpsControlCenter.single;
		gpsCenter.deletenavigationPath(currentMission);
		CarParkGameRule.instanse.missionArrow.removeTarget();
		// The current job is given up, and the other phone jobs are shown again.
		foreach(MissionBaseNode mobileMission in mobileMissionList)
		{
			if(mobileMission != currentMission)
				mobileMission.showMission();
			else
				mobileMission.giveUpMission();
		}
		gpsCenter.currentNavigationPath = null;
		
		toggleGarageMissions(true);
	}

	public void randomGiveMissionTarget(MissionBaseNode missionNode)
	{
		//跑酷任务
		if(missionNode.missionGrade == MissionGrade.low)
		{
			// Random.Range with int bounds excludes the upper bound, so every target can be
			// picked.
			int randomTarget = Random.Range(0, missionTargetList.Count);
			Debug.LogError("send missiontarget" + randomTarget + "------" + missionTargetList.Count);
			//单方向记录
			missionNode.missionTarget = missionTargetList[randomTarget];
			//双方向记录
			missionTargetList[randomTarget].missionStart = missionNode;
			//计算任务间距离
			float distance = GpsControlCenter.single.getNavigationDistance(missionNode.transform, missionTargetList[randomTarget].transform);
			//calculate distance ---给任务设置奖励
			missionNode.missionReward = calculateMissionReward(distance);
			missionNode.missionDistance = (int)distance;
		}
		else if(missionNode.missionGrade == MissionGrade.high)
		{
			// High-grade jobs pay the fixed missionSpecialReward. Their distance is the straight
			// line from the player's car.
			float distance =GpsControlCenter.single.getNavigationDistance(CarParkGameRule.instanse.userCar.transform, missionNode.transform);
			//calculate distance ---给任务设置奖励
			missionNode.missionReward = missionSpecialReward;
			missionNode.missionDistance = (int)Vector3.Distance(CarParkGameRule.instanse.userCar.transform.position, missionNode.transform.position);
		}
		else
		{
			// Jobs that are neither low nor high pay missionBaseReward.
			float distance = GpsControlCenter.single.getNavigationDistance(CarParkGameRule.instanse.userCar.transform, missionNode.transform);
			//calculate distance ---给任务设置奖励
			missionNode.missionReward = missionBaseReward;
			missionNode.missionDistance = (int)Vector3.Distance(CarParkGameRule.instanse.userCar.transform.position, missionNode.transform.position);
		}
	}

	public int calculateMissionReward(float distance = 0)
	{
		int reward = 0;
		Debug.Log("distance" + distance);
		
		if(distance > baseDistance)
		{
			float multiple = distance / baseDistance;
			if(multiple > 7)
				multiple = 7;
			else if(multiple < 1)
				multiple = 1;
			// The multiple is clamped to 1..7, and its fraction is dropped. With base 150, min
			// 1000 and factor 2500, a distance of 500 gives 3.33, then 2, so 6000. A distance of
			// 1200 caps at 7 and gives 16000.
			reward = missionMinReward + (int)(multiple - 1) * missionFixFactor;
		}
		else
		{
			// Any distance up to baseDistance, including 0, pays the minimum.
			reward = missionMinReward;
		}
		Debug.LogError ("distance:" + distance + "----" + baseDistance + "missionfixfactor------" + reward);
		return reward;
	}

	//完成任务--更新Mobile中的信息
	public virtual void completeFreashMobile(MissionBaseNode missionNode)
	{
		//update static info
		totalMissionCount ++;
		// The count is saved at once, so it survives restarts via Awake.
		PlayerPrefs.SetInt ("totalMissionCount", totalMissionCount);

		// The job leaves the phone first, so its slot is free for the ad job.
		mobileSystem.freshBtnFromMission (missionNode);
		//删除map上的点  
		mobileSystem.freshMapPoints ();

		//完成4次任务，发送一次广告任务
		if (totalMissionCount % 4 == 0 && !CarParkGameRule.instanse.isInGuide &&
				SDKManager.Instance().IsRewardAdReady()) {
			// Reached only outside the guide with a reward ad ready. The ad job still needs a free
			// phone slot and no movie job already on the phone.
			sendFixWatchADMissionMessage ();
		}
		// Clears currentMission, and the job is off the phone list, so later offers see the freed
		// slot.
		missionNode.iscomplete = true;
		currentMission = null;
		if(!ModeInfo.GetSington().IsInLevelMode)
			toggleGarageMissions (true);

		// Removed last, so the completed job is still counted on the phone while the ad job is
		// considered.
		mobileMissionList.Remove (missionNode);
	}


	//领取任务----update mobile
	public virtual void receiveMissionFreashMobile(MissionBaseNode missionNode)
	{
		// The button is taken at the index the job has in mobileSystem.mobileMissions, so that
		// list and mobileButtons are expected to line up.
		mobileSystem.selectMissionBtn 
		= mobileSystem.mobileButtons[mobileSystem.mobileMissions.IndexOf(missionNode)];
		mobileSystem.selectMissionBtn.clickChange();
		mobileSystem.getMission();
		// Level mode switches navigation to the in-game map.
		if (ModeInfo.GetSington ().IsInLevelMode) {
			GpsControlCenter.single.changeNavigationMap (MapControlCenter.single.ingameMap);
		}
	}

	public static void ToggleItem(GameObject item, bool active){
		//action
		if (item != null && item.activeSelf != active){
			item.SetActive(active);
		}
	}
	
	public static void ToggleItem<T>(T item, bool active) where T : Component{
		//action
		if (item != null && item.gameObject.activeSelf != active){
			item.gameObject.SetActive(active);
		}
	}
    
}
