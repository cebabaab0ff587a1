/*
 * Scrolls a horizontal row of day items so that the current streak day lines up at the row's left
 * padding, but only when there are more days than showNumber. FreshPosition runs 0.2 s after Start
 * and lerps LayoutRoot for one second. With too few days it turns the ScrollRect off instead. With
 * AlwaysUpdatePosition set, Update snaps to the same target every frame, measured from the x that
 * LayoutRoot had in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DayLayoutMove : MonoBehaviour {
	public int showNumber = 5;
	public RectTransform LayoutRoot;
    public DailyBonusControl dailyBonusControl;
    public HorizontalLayoutGroup horizontalLayoutGroup;
    public float offset_XX = 0;
    public bool AlwaysUpdatePosition =false;
    float LayoutRootX;

	void Start () {
		if(dailyBonusControl == null)
		{
			dailyBonusControl = GetComponent<DailyBonusControl>();
		}
        if (horizontalLayoutGroup ==null)
        {
            horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
        }

       Invoke("FreshPosition", 0.2f);
        // Captured before FreshPosition moves the root, so Update always measures from the
        // starting x.
        LayoutRootX = LayoutRoot.anchoredPosition.x;
    }


    public void FreshPosition()
	{		
        if(doFresh())
        {
            // Example: the root is at 0, the target item is at 500 and padding.left is 20. toX is
            // 0 - (500 - 20) + 0 = -480, which brings the item to the padding edge.
            float toX = LayoutRoot.anchoredPosition.x - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left)+offset_XX;
            StartCoroutine(DoLerp(LayoutRoot, toX, 1,()=>{
            }));
        }
        else
        {
            // With all days visible there is nothing to scroll, so dragging is switched off.
            if(GetComponentInChildren<ScrollRect>() != null)
                GetComponentInChildren<ScrollRect>().enabled = false;
        }
    }

    public bool doFresh()
    {
        //投有出现 不会触发布局根节点的移动
        if ( dailyBonusControl.dayList.Count <= showNumber)
        {
            return false;
        }

        return true;
    }

    public int Daynumber()
    {
	    // Returns 0 when the key is missing. Negatives clamp to 0. Any index up to showNumber/2
	    // becomes showNumber/2 (5 gives 2), so the early days all use the same target.
	    int nowDayNum= PlayerPrefs.GetInt(DailyBonusControl.DayNumber);
	    if (nowDayNum <= 0)
	    {
	        nowDayNum = 0;
	    }

	    if (nowDayNum <= showNumber/2)
	    {
	        nowDayNum = showNumber /2;
	    }

        return nowDayNum;
    }
      


    public void Update()
    {
        if (AlwaysUpdatePosition)
        {
            float toX = LayoutRootX - (dailyBonusControl.dayList[Daynumber()].GetComponent<RectTransform>().anchoredPosition.x - horizontalLayoutGroup.padding.left) + offset_XX;
            LayoutRoot.anchoredPosition = new Vector2(toX, LayoutRoot.anchoredPosition.y);
        }
    }

    public IEnumerator DoLerp(RectTransform c, float to, float time, System.Action callback)
    {

        float timer = 0;

        while (timer <= time)
        {
            timer += Time.deltaTime;
            // Each frame lerps from the current position with t = timer/time, so the motion slows
            // as it nears the target. The line after the loop puts it exactly on the target.
            c.anchoredPosition = new Vector2(Mathf.Lerp(c.anchoredPosition.x, to, timer / time), c.anchoredPosition.y);
            yield return null;
        }

        c.anchoredPosition = new Vector2(to, c.anchoredPosition.y);
        if (callback != null) callback();
    }
}
