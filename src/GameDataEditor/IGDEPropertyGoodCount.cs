/*
 * Requires a readable and writable int property named goodCount.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyGoodCount
    {
        int goodCount { get; set; }
    }
}
