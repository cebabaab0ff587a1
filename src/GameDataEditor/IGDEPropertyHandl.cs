/*
 * Requires a readable and writable float property named handl.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyHandl
    {
        float handl { get; set; }
    }
}
