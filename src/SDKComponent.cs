using UnityEngine;

/// <summary>
/// Base of the components that buy or play rewarded ads through SDKManager, which calls them back.
/// </summary>
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
        Debug.Log(name + ": purchase succeeded");
    }

    public virtual void OnRewardAdCompleted()
    {
        Debug.Log(name + ": rewarded ad completed");
    }
}
