/*
 * Requires a readable and writable string property named groundTexture.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyGroundTexture
    {
        string groundTexture { get; set; }
    }
}
