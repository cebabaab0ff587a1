/*
 * Unlock item keys: None at zero, then eight named keys follow.
 */
namespace GameDataEditor
{
    public enum GDEUnLockItemDataKeys
    {
        None,
		IgnoreNullUnlockItem,
		LotteryChanceUnlock,
		WatchAd,
		CoinAndDollar,
		CoinAndWatchAd,
		WatchAdAndDollar,
		Gift,
		Tip,
    }
}
