/*
 * Requires a readable and writable float property named SteerAngle.
 */
namespace GameDataEditor
{
    public interface IGDEPropertySteerAngle
    {
        float SteerAngle { get; set; }
    }
}
