/*
 * Requires a readable and writable float property named speedAdd.
 */
namespace GameDataEditor
{
    public interface IGDEPropertySpeedAdd
    {
        float speedAdd { get; set; }
    }
}
