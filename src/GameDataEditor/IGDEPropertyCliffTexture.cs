/*
 * Requires a readable and writable string property named cliffTexture.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyCliffTexture
    {
        string cliffTexture { get; set; }
    }
}
