/*
 * Requires a readable and writable int property named nowLanLevel.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNowLanLevel
    {
        int nowLanLevel { get; set; }
    }
}
