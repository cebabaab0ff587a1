/*
 * Requires a readable and writable float property named Time.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyTime
    {
        float Time { get; set; }
    }
}
