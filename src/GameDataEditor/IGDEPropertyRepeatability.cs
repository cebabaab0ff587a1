/*
 * Requires a readable and writable int property named repeatability.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyRepeatability
    {
        int repeatability { get; set; }
    }
}
