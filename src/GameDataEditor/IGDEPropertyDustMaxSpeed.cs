/*
 * Requires a readable and writable float property named dustMaxSpeed.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyDustMaxSpeed
    {
        float dustMaxSpeed { get; set; }
    }
}
