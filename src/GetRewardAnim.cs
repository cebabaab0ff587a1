using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The flying-cash effect of a reward: shown for animTime seconds, then hidden again.
/// </summary>
public class GetRewardAnim : MonoBehaviour
{
    public float animTime = 1f;

    public void PlayAnim()
    {
        gameObject.SetActive(true);
        DOVirtual.DelayedCall(animTime, () => { gameObject.SetActive(false); });
    }

    /// <summary>Shows "+count", plays the effect and calls rewardValueAction when it ends.</summary>
    public static void PlayRewardAnim(int count, Text rewardValueText, GetRewardAnim anim, Action rewardValueAction)
    {
        rewardValueText.text = "+" + count;
        anim.PlayAnim();
        DOVirtual.DelayedCall(anim.animTime, () => { if (rewardValueAction != null) rewardValueAction(); });
    }
}
