/*
 * Pays coin rewards through Main.EarnMoney and shows them with an optional GetRewardAnim popup.
 * CoinReward pays after the popup's animTime, or at once if there is no popup.
 * CoinRewardWithAnimCoin pays at once, then after animTime counts TargetText and TargetTotalText
 * up and doubles TargetMultiText. The texts it parses must hold plain integers, and
 * TargetMultiText needs one prefix character before its number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RewardResponses : MonoBehaviour {

	public GameObject cashAnim;
	public Text cashAnimText;
	public Text TargetText;
	public Text TargetTotalText;
	public Text TargetMultiText;
    
    public bool isingame = false;  //是否为游戏中调用

    void Start () {

		// Hidden at start so that only PlayAnim shows it.
		if (cashAnim != null)
			cashAnim.SetActive(false);
        
	}

	public void CoinReward(int coin)
	{
	   if (cashAnimText != null && cashAnim != null)
		{
			cashAnimText.text = "+" + coin.ToString();
			
			cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
			
			// The last argument makes the delay ignore timeScale, so payment still happens while
			// the game is paused.
			DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, () => {
				Main.EarnMoney(coin, true);
			}, true);
		}
		else
		{
			Main.EarnMoney(coin, true);
		}
			  
	}

	public void CoinRewardWithAnim(float pesent = 1)
	{
		// Truncating cast: 150 with pesent 0.5 adds 75, and 15 adds 7.
		int oldReward = int.Parse(TargetText.text.ToString());
        CoinRewardWithAnimCoin((int)(oldReward * pesent));
	}

	public void CoinRewardWithAnimCoin(int targetAdditionReward)
	{
	    // Read before any change, so the count-up starts from the value shown before the reward.
	    int oldRewardValue = int.Parse(TargetText.text.ToString());
		
		Main.EarnMoney(targetAdditionReward, false);
		
		if (cashAnimText != null) cashAnimText.text = "+" + targetAdditionReward.ToString();
		
		if (cashAnim != null)
		{
			cashAnim.GetComponent<GetRewardAnim>().PlayAnim();
			
			DOVirtual.DelayedCall(cashAnim.GetComponent<GetRewardAnim>().animTime, () => {
				MasterAudio.PlaySound("Buy");
				if (TargetText != null)
				{
					MasterAudio.PlaySound("GetReward");
					StartCoroutine(DoAnim(TargetText, oldRewardValue, oldRewardValue + targetAdditionReward, 2, () => {
					}));
				}
				
				if (TargetTotalText != null)
				{
					var total = int.Parse(TargetTotalText.text.ToString());
					StartCoroutine(DoAnim(TargetTotalText, total, total + targetAdditionReward, 1, () =>
					{
						// Needs a WatchAdGetReward on this object. Its ad button is hidden once
						// the total has finished counting.
						this.transform.GetComponent<WatchAdGetReward>().watchAdButton.gameObject.SetActive(false);//双倍 为免费广告 故消失
                    }));
                }
				
				if (TargetMultiText != null)
				{
					// Remove(0,1) drops the prefix character: "x3" becomes "x6".
					var multi = int.Parse(TargetMultiText.text.Remove(0,1));
					TargetMultiText.text = "x" + (2 * multi).ToString();
				}
				
			}, true);
		}
	}

	public IEnumerator DoAnim(Text numberText, int from, int to, float time = 2f, System.Action callback = null)
	{
		
		float timer = 0;
		
		while (timer <= time)
		{
			// When TimeManager.scale is 0, unscaled time keeps the count moving while the game is
			// paused.
			if (TimeManager.scale == 0)
			{
				timer += Time.unscaledDeltaTime;
			}
			else
			{
				timer += Time.deltaTime;
			}
			
			// Linear count truncated to int. The line after the loop then writes the exact final
			// value.
			numberText.text = ((int)(from + timer / time * (to - from))).ToString();
			yield return null;
		}
		
		numberText.text = to.ToString();
		
		if (callback != null) callback();
	}


}
