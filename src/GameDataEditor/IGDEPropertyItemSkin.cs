/*
 * Requires a readable and writable int property named itemSkin.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyItemSkin
    {
        int itemSkin { get; set; }
    }
}
