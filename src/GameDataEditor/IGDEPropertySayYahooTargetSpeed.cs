/*
 * Requires a readable and writable float property named sayYahooTargetSpeed.
 */
namespace GameDataEditor
{
    public interface IGDEPropertySayYahooTargetSpeed
    {
        float sayYahooTargetSpeed { get; set; }
    }
}
