/*
 * Requires a readable and writable string property named toshow.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyToshow
    {
        string toshow { get; set; }
    }
}
