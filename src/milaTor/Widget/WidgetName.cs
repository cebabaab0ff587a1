/*
 * Enumerates fourteen widget identifiers with implicit values, from TopBar at zero to
 * SpecialOffserScroll at thirteen.
 */
namespace milaTor.Widget
{
    public enum WidgetName
    {
        TopBar,
        ShopPanle,
        SettingPanel,
        DailyPanel,
        LevelSelectPanel,
        FirstPurchasePanel,
        FirstPurchaseTipPanel,
        SpinPrizeWheelPanel,
        OutletsPanel,
        OutletsTipPanel,
        PurchaseRemoveAdPanel,
        PurchaseRemoveAdTipPanel,
        ModesSelectPanel,
        SpecialOffserScroll,
    }
}
