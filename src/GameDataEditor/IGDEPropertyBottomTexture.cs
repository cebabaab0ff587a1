/*
 * Requires a readable and writable string property named bottomTexture.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyBottomTexture
    {
        string bottomTexture { get; set; }
    }
}
