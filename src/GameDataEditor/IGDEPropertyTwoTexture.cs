/*
 * Requires a readable and writable string property named twoTexture.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyTwoTexture
    {
        string twoTexture { get; set; }
    }
}
