/*
 * Requires a readable and writable string property named sceneShowName.
 */
namespace GameDataEditor
{
    public interface IGDEPropertySceneShowName
    {
        string sceneShowName { get; set; }
    }
}
