/*
 * Requires a readable and writable int property named FreeModeUnockStarNumber.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyFreeModeUnockStarNumber
    {
        int FreeModeUnockStarNumber { get; set; }
    }
}
