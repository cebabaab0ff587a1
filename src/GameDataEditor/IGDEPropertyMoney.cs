/*
 * Requires a readable and writable int property named money.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyMoney
    {
        int money { get; set; }
    }
}
