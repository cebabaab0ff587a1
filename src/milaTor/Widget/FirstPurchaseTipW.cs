namespace milaTor.Widget
{
    /// <summary>
    /// The tip shown once after the first purchase (FirstPurchaseSingleton listens to its OnHide).
    /// </summary>
    public class FirstPurchaseTipW : BaseWidget
    {
    }
}
