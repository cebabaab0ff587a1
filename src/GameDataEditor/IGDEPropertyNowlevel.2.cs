/*
 * Requires a readable and writable int property named nowlevel, lowercase.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNowlevel
    {
        int nowlevel { get; set; }
    }
}
