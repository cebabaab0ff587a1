/*
 * Requires a readable and writable float property named dustMinSpeed.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyDustMinSpeed
    {
        float dustMinSpeed { get; set; }
    }
}
