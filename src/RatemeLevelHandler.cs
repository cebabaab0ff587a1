using GameDataEditor;

public static class RatemeLevelHandler
{
    /// <summary>Levels played to the end: those with at least one star.</summary>
    public static int PlayedLevelCount()
    {
        return GDEDataExtensions.GetDataList<GDELevelDataData>().FindAll(level => level.nowStars > 0).Count;
    }
}
