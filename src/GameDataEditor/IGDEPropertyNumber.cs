/*
 * Requires a readable and writable int property named number.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNumber
    {
        int number { get; set; }
    }
}
