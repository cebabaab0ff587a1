/*
 * Requires a readable and writable string property named firstPurchaseIcon.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyFirstPurchaseIcon
    {
        string firstPurchaseIcon { get; set; }
    }
}
