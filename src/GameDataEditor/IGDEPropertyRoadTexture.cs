/*
 * Requires a readable and writable string property named roadTexture.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyRoadTexture
    {
        string roadTexture { get; set; }
    }
}
