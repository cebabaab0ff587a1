/*
 * Shows one of two objects depending on whether a rewarded ad is ready, and plays the ad or a
 * fallback event when clicked. Update polls SDKManager each frame, and SetAdState runs only when
 * readiness changes, with preAdStateFalg remembering the last applied state. After an ad
 * completes, readiness is checked again and OnReward fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdWitchTwoStates_FlyReward : SDKComponent
{
    [System.Serializable]
    public class WatchAdButton : UnityEngine.Events.UnityEvent { }

    public bool adStateFlag;
    public GameObject availableObject;
    public GameObject noAvailableObject;

    public bool preAdStateFalg = true;
    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();

    /// <summary>
    /// Applies the serialized adStateFlag before the first poll, so the two objects start in
    /// opposite states.
    /// </summary>
    private void Awake() { SetAdState(); }
    private void Update() { CheckVidwoAdPreloadState(); }

    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (availableObject != null)
        {
            availableObject.gameObject.SetActive(adStateFlag);
        }

        if (noAvailableObject != null)
        {
            noAvailableObject.gameObject.SetActive(!adStateFlag);
        }
        preAdStateFalg = adStateFlag;
    }
    public void OnClickWatchVideo()
    {
        if (adStateFlag)
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else if (onNoAvailable != null)
        {
            onNoAvailable.Invoke();
        }
    }

    public override void OnRewardAdCompleted()
    {
        // Rechecked first, since the ad just shown may no longer be ready.
        CheckVidwoAdPreloadState();
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
    }
}
