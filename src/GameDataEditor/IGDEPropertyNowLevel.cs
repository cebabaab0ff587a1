/*
 * Requires a readable and writable int property named nowLevel.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNowLevel
    {
        int nowLevel { get; set; }
    }
}
