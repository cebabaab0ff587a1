/*
 * Requires a readable and writable GDEUnlockTypeData property named unlockType.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyUnlockType
    {
        GDEUnlockTypeData unlockType { get; set; }
    }
}
