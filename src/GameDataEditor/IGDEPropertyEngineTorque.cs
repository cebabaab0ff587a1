/*
 * Requires a readable and writable float property named EngineTorque.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyEngineTorque
    {
        float EngineTorque { get; set; }
    }
}
