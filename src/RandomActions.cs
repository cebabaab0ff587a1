/*
 * Picks and invokes one of several configured UnityEvents at random, each chosen with a chance
 * proportional to its weight, with an optional one-time first reward. SetActionList turns the
 * weights into normalized start/end intervals stored as Vector3s, and GetRandomActionListIndex
 * finds the interval holding a uniform random number. The first reward takes precedence while its
 * weight is positive and its PlayerPrefs flag is unset, or whenever onlyFirstRandomReward is off;
 * it is addressed as index actionList.Count, one past the list. GetAvailableActionIndex can choose
 * an index ahead of time for InvokeTargetAction to run later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Events;

//特殊情况下需要调用动作，则需要从新配置动作的权重
//例如: 第一次保证玩家触发，则不会再次触发
//此时需要计算重新配置权重（CaculationPoint）

public class RandomActions : MonoBehaviour
{
    [Serializable]
    public class ActionConfigure
    {
        public float weight;
        /// <summary>
        /// Created up front so invoking a default-constructed configuration has a list to call.
        /// </summary>
        public UnityEvent action = new UnityEvent();

        public ActionConfigure() { }
        public ActionConfigure(UnityAction action, float weight)
        {
            this.weight = weight;
            this.action.RemoveAllListeners();
            if (action != null) { this.action.AddListener(action); }
        }
    }

    public bool onlyFirstRandomReward = true;

    public string firstRandomRewardPrefsKey = "firstRandomReward";
    public ActionConfigure firstRewardAction = new ActionConfigure();

    public List<ActionConfigure> actionList = new List<ActionConfigure>();

    //计算生成动作的 概率区间
    public List<Vector3> actionRateList = new List<Vector3>();

    protected virtual void Start()
    {
        if (actionList.Count != 0)
        {
            SetActionList(actionList.ToArray());
        }
    }

    //设置动作的权重
    public void AddActionList(UnityAction action, float weight)
    {
        actionList.Add(new ActionConfigure(action, weight));
        SetActionList(actionList.ToArray());
    }

    //所有事件的权重无所谓，关键看一个事件在全部事件中所占的百分比
    public void SetActionList(params ActionConfigure[] actions)
    {
        actionRateList.Clear();
        // Clearing is safe when actions came from actionList.ToArray(), because the array is a
        // separate copy.
        actionList.Clear();
        float weightCount = 0;
        for (int i = 0; i < actions.Length; i++)
        {
            // Each Vector3 holds start, end and weight; weights 1 and 3 give (0,1,1) and (1,4,3),
            // which the division by the total 4 turns into (0,0.25,0.25) and (0.25,1,0.75).
            var rate = new Vector3(weightCount, weightCount + actions[i].weight, actions[i].weight);
            weightCount += actions[i].weight;
            actionRateList.Add(rate);
            actionList.Add(actions[i]);
        }

        for (int i = 0; i < actionRateList.Count; i++)
        {
            // Dividing the whole vector makes z the action's probability; with a total of zero the
            // results are NaN and no interval ever matches.
            actionRateList[i] /= weightCount;
        }
    }

    //返回一个动作的索引 ,索引值和权重的区间对应
    public int GetRandomActionListIndex()
    {
        // The float Range can return 1, and the intervals are half-open, so a roll of exactly 1
        // matches none and -1 is returned.
        float rand = UnityEngine.Random.Range(0f, 1f);
        for (int i = 0; i < actionRateList.Count; i++)
        {
            if (actionRateList[i].x <= rand && rand < actionRateList[i].y)
            {
                return i;
            }
        }
        return -1;
    }

    //直接调用随机触发的行为
    public virtual void InvokeRandomAction()
    {
        if (firstRewardAction.weight > 0)
        {
            // The weight is cleared before the flag check, so this component considers the first
            // reward only once, even when the flag blocks it.
            firstRewardAction.weight = 0;
            var forceFirstReward = !onlyFirstRandomReward || PlayerPrefs.GetInt(firstRandomRewardPrefsKey, 0) == 0;
            if (forceFirstReward)
            {
                PlayerPrefs.SetInt(firstRandomRewardPrefsKey, 1);
                firstRewardAction.action.Invoke();
                Debug.Log(firstRandomRewardPrefsKey, gameObject);
                return;
            }
        }

        int randActionListIndex = GetRandomActionListIndex();
        Debug.Log("Random Action Index " + randActionListIndex + " --> Time  " + Time.time);
        if (randActionListIndex != -1)
        {
            var action = actionList[randActionListIndex].action;
            if (action != null)
            {
                action.Invoke();
            }
        }
        else
        {
            Debug.LogError("Null Action", gameObject);
        }
    }

    public int GetAvailableActionIndex()
    {
        var availableActionIndex = -1;
        if (firstRewardAction.weight > 0)
        {
            var forceFirstReward = !onlyFirstRandomReward || PlayerPrefs.GetInt(firstRandomRewardPrefsKey, 0) == 0;
            if (forceFirstReward)
            {
                // actionList.Count stands for the first reward; choosing it here neither clears
                // the weight nor sets the flag, which happens when it is invoked.
                availableActionIndex = actionList.Count;
            }
        }

        if (availableActionIndex == -1)
        {
            availableActionIndex = GetRandomActionListIndex();
        }

        Debug.Log("GetAvailableActionIndex " + availableActionIndex + " --> Time  " + Time.time);
        return availableActionIndex;
    }

    //调用指定索引的行为
    public virtual void InvokeTargetAction(int actionIndex)
    {
        // Valid indexes run from 0 to Count inclusive, Count meaning the first reward; anything
        // else falls back to a random action.
        if (actionIndex < 0 || actionIndex > actionList.Count)
        {
            Debug.LogError("unavailable index " + actionIndex + " --> Use InvokeRandomAction", gameObject);
            InvokeRandomAction();
            return;
        }

        else if (actionIndex == actionList.Count)
        {
            firstRewardAction.weight = 0;
            var forceFirstReward = !onlyFirstRandomReward || PlayerPrefs.GetInt(firstRandomRewardPrefsKey, 0) == 0;
            // The first reward still runs when it is no longer due; only an error is logged.
            if (!forceFirstReward)
            {
                Debug.LogError("First Reward Action is unavailable now", gameObject);
            }
            PlayerPrefs.SetInt(firstRandomRewardPrefsKey, 1);
            firstRewardAction.action.Invoke();
            Debug.Log(firstRandomRewardPrefsKey, gameObject);
            return;
        }

        Debug.Log("InvokeTargetAction Index " + actionIndex + " --> Time  " + Time.time);
        var action = actionList[actionIndex].action;
        if (action != null)
        {
            action.Invoke();
        }
        else
        {
            Debug.LogError("Null Action", gameObject);
        }
    }

    //随机点击领取奖励
    public static void PlayRewardAnim(int count, UnityEngine.UI.Text rewardValueText, GetRewardAnim anim, Action rewardValueAction)
    {
        // Forwards unchanged to GetRewardAnim.
        GetRewardAnim.PlayRewardAnim(count, rewardValueText, anim, rewardValueAction);
    }
}
