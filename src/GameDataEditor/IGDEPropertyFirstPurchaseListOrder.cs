/*
 * Requires a readable and writable int property named firstPurchaseListOrder.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyFirstPurchaseListOrder
    {
        int firstPurchaseListOrder { get; set; }
    }
}
