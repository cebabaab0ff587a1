/*
 * Requires a readable and writable GDEUnLockItemData property named unLockItem.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyUnLockItem
    {
        GDEUnLockItemData unLockItem { get; set; }
    }
}
