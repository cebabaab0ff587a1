/*
 * Requires a readable and writable int property named extarMoney.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyExtarMoney
    {
        int extarMoney { get; set; }
    }
}
