/*
 * Requires a readable and writable GDEItemData property named tempwheel.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyTempwheel
    {
        GDEItemData tempwheel { get; set; }
    }
}
