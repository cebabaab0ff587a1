/*
 * Unlock type keys: None at zero, then eight named keys follow.
 */
namespace GameDataEditor
{
    public enum GDEUnlockTypeDataKeys
    {
        None,
		Coin,
		Dollar,
		WatchAd,
		CoinAndDollar,
		CoinAndWatchAd,
		WatchAdAndDollar,
		Gift,
		Tip,
    }
}
