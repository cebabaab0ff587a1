/*
 * Requires a readable and writable string property named purchaseId.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyPurchaseId
    {
        string purchaseId { get; set; }
    }
}
