/*
 * Requires a readable and writable int property named purchaseWaitTime.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyPurchaseWaitTime
    {
        int purchaseWaitTime { get; set; }
    }
}
