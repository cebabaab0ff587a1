/*
 * Requires a readable and writable bool property named hotFlag.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyHotFlag
    {
        bool hotFlag { get; set; }
    }
}
