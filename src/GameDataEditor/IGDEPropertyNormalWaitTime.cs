/*
 * Requires a readable and writable int property named normalWaitTime.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNormalWaitTime
    {
        int normalWaitTime { get; set; }
    }
}
