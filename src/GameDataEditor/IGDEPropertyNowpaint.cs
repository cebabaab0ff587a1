/*
 * Requires a readable and writable GDEItemData property named nowpaint.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyNowpaint
    {
        GDEItemData nowpaint { get; set; }
    }
}
