/*
 * Requires a readable and writable GDEItemData property named temppaint.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyTemppaint
    {
        GDEItemData temppaint { get; set; }
    }
}
