/*
 * Requires a readable and writable float property named speed.
 */
namespace GameDataEditor
{
    public interface IGDEPropertySpeed
    {
        float speed { get; set; }
    }
}
