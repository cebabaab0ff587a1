/*
 * Requires a readable and writable string property named viewImage.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyViewImage
    {
        string viewImage { get; set; }
    }
}
