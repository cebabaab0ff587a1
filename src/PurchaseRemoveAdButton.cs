using UnityEngine;

/// <summary>
/// The remove-ads offer. Removed ads stay removed: the flags live in PlayerPrefs (1 = removed).
/// Rewarded ads stay, since the player asks for them.
/// </summary>
public class PurchaseRemoveAdButton : MonoBehaviour
{
    public const string NoBannerAdKey = "NoBannerAd";
    public const string NoInterstitialAdKey = "NoInterstitialAd";

    /// <summary>Removes the banner and/or interstitial ads; hideButtons also hides the offer buttons.</summary>
    public static void CloseAds(bool banner, bool interstitial, bool hideButtons)
    {
        if (banner) PlayerPrefs.SetInt(NoBannerAdKey, 1);
        if (interstitial) PlayerPrefs.SetInt(NoInterstitialAdKey, 1);
        if (hideButtons)
        {
            foreach (PurchaseRemoveAdButton button in FindObjectsOfType<PurchaseRemoveAdButton>())
            {
                button.gameObject.SetActive(false);
            }
        }
    }
}
