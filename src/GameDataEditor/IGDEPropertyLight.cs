/*
 * Requires a readable and writable float property named light.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyLight
    {
        float light { get; set; }
    }
}
