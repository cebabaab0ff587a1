/*
 * Requires a readable and writable int property named coin.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyCoin
    {
        int coin { get; set; }
    }
}
