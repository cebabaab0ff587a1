/*
 * Holds one mission's settings and drives its trigger and pickup objects through the mission's
 * lifecycle. GetExData and SetExData save and restore a subset of the fields as named values, and
 * SetExData turns the grade and type strings back into enums. Low-grade missions start hidden, and
 * startMission only shows a target for low grade. completeMission resets the state, clears
 * missionTarget, and tells MissionControlCenter, GpsControlCenter and the arrow before running
 * completeAction. giveUpMission turns the trigger back on and destroys carried items.
 */
using DG.Tweening;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;     //引用事件命名空间
using System.Security.AccessControl;
using System.Runtime.Serialization.Formatters;
using GameDataEditor;

/// <summary>
/// 任务基类
/// 用于规范任务的整体结构
/// 描述任务的属性：目标，终点（触发出任务点）
/// 任务状态：显示或者隐藏
/// 任务提示箭头
/// </summary>
public class MissionBaseNode:EasyPrefabExData
{
    /// <summary>
    /// 完成任务所获取的奖励
    /// </summary>
    [Header("完成任务所获取的奖励")]    public int missionReward;

    /// <summary>
    /// 任务名称，或者是商家的名字
    /// </summary>
    [Header("任务名称或者是商家名字")]  public string missionName;

    /// <summary>
    /// 任务的唯一标识
    /// </summary>
    [Header("每个任务赋予id提高后期程序运算效率,每个id是唯一的")]  public int id;

    /// <summary>
    /// 任务是否被主角接受
    /// </summary>
    [Header("此任务是否被玩家接受成为正在执行的任务")] public bool isReceived=false;

    /// <summary>
    /// 任务等级
    /// </summary>
    [Header("任务的等级")]  public MissionGrade missionGrade;

    /// <summary>
    /// 任务激活的时候的距离，用于控制任务产生的时候的衔接过度
    /// </summary>
    public int missionDistance = 2000;

    /// <summary>
    /// 此任务映射在地图上的点
    /// </summary>
    [Header("此任务映射到地图上的点")]  public MapPoint mappingMapPoint;

    /// <summary>
    /// 接取此任务后，任务的目标，比如超市购物任务的目的超市里面的商品
    /// </summary>
    public MissionTargetNode missionTarget;

    /// <summary>
    /// 接取任务后的开始物体触发点，将对话验证窗口封装进此物体里面，当玩家车子进入这个物体的时候，该物体开始执行方法，比如染黑，弹出对话窗口
    /// </summary>
    public MissionStartTrigger trigger;

    /// <summary>
    /// 任务物体的显示icon
    /// </summary>
    public Sprite missionIcon;

    /// <summary>
    /// 任务是否被完成
    /// </summary>
    public bool iscomplete = false;

    /// <summary>
    /// 任务所送的物体
    /// </summary>
    [Header("任务所送物品的名字")]  public string mobileInfo;

    /// <summary>
    /// 任务所送的物体的目标
    /// </summary>
    [Header("任务所送物体的目标人物的名字")]  public string mobileName;

    public MissionGetThing missionGetThing;

    /// <summary>
    /// 店家的种类，玩家去获得哪些类型的商家的任务信息
    /// </summary>
     [Header("店家的种类")] public typeId type;

    /// <summary>
    /// 导航路径
    /// </summary>
    [ReadOnly]public TrafficNavigationPath path;

    /// <summary>
    /// 任务完成时的回调函数
    /// </summary>
    public Action completeAction;

    //初始化
    void Start()
    {
        // Low-grade missions start with their trigger and pickup object inactive, until
        // showMission is called.
        if (missionGrade == MissionGrade.low)
        {
            hideMission();
        }
    }

    /// <summary>
    /// 获取扩展数据
    /// </summary>
    public override void GetExData()
    {
        base.GetExData();
        // Each value is registered under a string name, and SetExData below reads missionGrade and
        // type back by those same names.
        RegisterValue(missionDistance,"missionDistance");
        RegisterValue(missionReward, "missionReward");
        RegisterValue(missionName, "missionName");
        RegisterValue(id, "id");
        RegisterValue(missionGrade, "missionGrade");
        RegisterValue(type, "type");
        RegisterValue(mobileInfo, "mobileInfo");
    }

    /// <summary>
    /// 设置扩展数据
    /// </summary>
    /// <param name="list"></param>
    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
        // The value is matched against each enum name in turn. A string that matches none leaves
        // missionGrade unchanged, and when several entries are named missionGrade, the last one
        // that matches wins.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == "missionGrade")
            {
                if (list[i].value == MissionGrade.high.ToString())
                {

                    missionGrade = MissionGrade.high;
                }
                if (list[i].value == MissionGrade.low.ToString())
                {
                    missionGrade = MissionGrade.low;
                }
                if (list[i].value == MissionGrade.medium.ToString())
                {
                    missionGrade = MissionGrade.medium;
                }
            }
        }
        // Same matching for type. For example, an entry named type with the value "food" sets
        // typeId.food, while an unknown value keeps the current type.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Name == "type")
            {
                if (list[i].value == typeId.backgoods.ToString())
                {
                    type = typeId.backgoods;
                }
                if (list[i].value == typeId.dahezi.ToString())
                {
                    type = typeId.dahezi;
                }
                if (list[i].value == typeId.food.ToString())
                {
                    type = typeId.food;
                }
                if (list[i].value == typeId.garage.ToString())
                {
                    type = typeId.garage;
                }
                if (list[i].value == typeId.gift.ToString())
                {
                    type = typeId.gift;
                }
                if (list[i].value == typeId.movie.ToString())
                {
                    type = typeId.movie;
                }
                if (list[i].value == typeId.newspaper.ToString())
                {
                    type = typeId.newspaper;
                }
                if (list[i].value == typeId.oil.ToString())
                {
                    type = typeId.oil;
                }
                if (list[i].value == typeId.people.ToString())
                {
                    type = typeId.people;
                }
                if (list[i].value == typeId.pisa.ToString())
                {
                    type = typeId.pisa;
                }
                if (list[i].value == typeId.post.ToString())
                {
                    type = typeId.post;
                }
            }
        }
    }

    /// <summary>
    /// 隐藏任务
    /// </summary>
    public virtual void hideMission()
    {
        // Both trigger and missionGetThing are dereferenced without checks, so they must be
        // assigned before Start, deleteMission or initMission runs.
        trigger.gameObject.SetActive(false);
        missionGetThing.gameObject.SetActive(false);
    }

    /// <summary>
    /// 删除任务
    /// </summary>
    public virtual void deleteMission()
    {
        hideMission();
    }


    /// <summary>
    /// 显示任务
    /// </summary>
    public virtual void showMission()
    {
        trigger.gameObject.SetActive(true);
        missionGetThing.gameObject.SetActive(true);
    }

    /// <summary>
    /// 接受任务期间的事件
    /// </summary>
    public virtual void initMission()
    {
        hideMission();
        iscomplete = false;
        // Resetting isTrigger after hiding leaves the trigger ready to fire again once the mission
        // is shown.
        trigger.isTrigger = false;
        print("initmission:"+type.ToString());
    }

    /// <summary>
    /// 放弃任务
    /// </summary>
    public virtual void giveUpMission()
    {
        //打开监听，任务走到那就执行，此处为初始化
        trigger.gameObject.SetActive(true);
        //放弃任务，目标物体点消失,等待重新接新的任务
        if (missionTarget != null)
        {
            // missionTarget is null after completeMission, so both uses in this method are
            // guarded.
            missionTarget.targetMain.SetActive(false);
        }
        trigger.isTrigger = false;
        isReceived = false;
        //销毁载客的乘客和包裹
        CarParkGameRule.instanse.userCar.GetComponent<PartyBus>().bagloader.destroyBag();
        missionGetThing.destroyItem();
        if (missionTarget != null)
        {
            missionTarget.giveThing.destroyPeople();
        }
    }

    /// <summary>
    /// 开始任务
    /// </summary>
    public virtual void startMission()
    {
        //任务目标物体点显示
        if (missionGrade==MissionGrade.low)
        {
            // Only low-grade missions show a target here, and missionTarget must be set for them.
            // The back-reference is set before initMissionTarget, so the target can reach this
            // mission while it initialises.
            missionTarget.targetMain.SetActive(true);
            missionTarget.missionStart = this;
            missionTarget.initMissionTarget();
        }
    }

    /// <summary>
    /// 完成任务
    /// </summary>
    public virtual void completeMission()
    {
        //任务花费解锁
        MissionControlCenter.single.doingMisson = false;
        //任务接受状态关闭，可以接受新的任务
        isReceived=false;
        //完成任务后关闭目标物体的碰撞触发器，防止当前自车和以后依然碰撞触发
        trigger.isTrigger = false;
        //当前任务目标物体消失
        missionTarget.targetMain.SetActive(false);
        //释放任务物体资源
        missionTarget = null;

        //关闭过程界面UI
        CarParkGameRule.instanse.showGetRewardPanel(false);
        //刷新该任务物体的mission为下一个不同的任务
        MissionControlCenter.single.completeFreashMobile(this);
        //销毁导航路径
        GpsControlCenter.single.deletenavigationPath(GpsControlCenter.single.currentNavigationPath);
        //销毁手里的物体
        missionGetThing.destroyItem();
        // Clearing lookTarget makes MissionArrow scale itself to zero on its next LateUpdate.
        CarParkGameRule.instanse.missionArrow.removeTarget();
        CarParkGameRule.instanse.showUI();
       // completeAction is optional and runs last, after every reset above has been done.
       if(completeAction!=null)
        {
            completeAction();
        }
        print("completemission:"+type.ToString());
    }


/// <summary>
/// 获取任务节点的数据，我定义格式为：type:id:missionName
/// </summary>
/// <returns></returns>
    public string GetMissionNodeInfoStr()
    {
        // Enums concatenate as their names. For example, type food, id 3 and missionName "Shop"
        // give "food:3:Shop".
        return type+":"+id+":"+missionName;
    }

}
