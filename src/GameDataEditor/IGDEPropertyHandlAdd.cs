/*
 * Requires a readable and writable float property named handlAdd.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyHandlAdd
    {
        float handlAdd { get; set; }
    }
}
