/*
 * Item type keys: None at zero, then ten named keys follow.
 */
namespace GameDataEditor
{
    public enum GDEItemTypeDataKeys
    {
        None,
		Vehicle,
		Wheel,
		Board,
		Paint,
		Scene,
		CashPack,
		GameMode,
		LotteryChance,
		SpecialOffer,
		RemoveAd,
    }
}
