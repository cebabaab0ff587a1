/*
 * Requires a readable and writable string property named usd.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyUsd
    {
        string usd { get; set; }
    }
}
