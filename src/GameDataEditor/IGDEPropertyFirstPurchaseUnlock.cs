/*
 * Requires a readable and writable string property named firstPurchaseUnlock.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyFirstPurchaseUnlock
    {
        string firstPurchaseUnlock { get; set; }
    }
}
