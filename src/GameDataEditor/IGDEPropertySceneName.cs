/*
 * Requires a readable and writable string property named sceneName.
 */
namespace GameDataEditor
{
    public interface IGDEPropertySceneName
    {
        string sceneName { get; set; }
    }
}
