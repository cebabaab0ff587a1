/*
 * Requires a readable and writable int property named showDuration.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyShowDuration
    {
        int showDuration { get; set; }
    }
}
