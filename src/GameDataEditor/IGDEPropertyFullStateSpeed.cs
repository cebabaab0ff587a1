/*
 * Requires a readable and writable float property named fullStateSpeed.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyFullStateSpeed
    {
        float fullStateSpeed { get; set; }
    }
}
