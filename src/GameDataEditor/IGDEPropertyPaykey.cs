/*
 * Requires a readable and writable string property named paykey.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyPaykey
    {
        string paykey { get; set; }
    }
}
