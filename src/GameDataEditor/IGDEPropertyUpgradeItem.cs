/*
 * Requires a readable and writable GDEUnLockItemData property named upgradeItem.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyUpgradeItem
    {
        GDEUnLockItemData upgradeItem { get; set; }
    }
}
