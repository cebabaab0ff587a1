/*
 * Requires a readable and writable string property named nowcar.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNowcar
    {
        string nowcar { get; set; }
    }
}
