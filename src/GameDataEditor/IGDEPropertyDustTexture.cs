/*
 * Requires a readable and writable string property named dustTexture.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyDustTexture
    {
        string dustTexture { get; set; }
    }
}
