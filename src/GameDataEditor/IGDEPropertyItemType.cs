/*
 * Requires a readable and writable GDEItemTypeData property named itemType.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyItemType
    {
        GDEItemTypeData itemType { get; set; }
    }
}
