/*
 * Requires a readable and writable GDEItemData property named nowwheel.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNowwheel
    {
        GDEItemData nowwheel { get; set; }
    }
}
