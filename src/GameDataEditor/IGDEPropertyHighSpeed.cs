/*
 * Requires a readable and writable float property named highSpeed.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyHighSpeed
    {
        float highSpeed { get; set; }
    }
}
