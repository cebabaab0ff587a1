namespace GameDataEditor
{
    /// <summary>
    /// Key is a GDEUnlockTypeDataKeys name; the key is all the code reads.
    /// </summary>
    public class GDEUnlockTypeData : GDEDataBase
    {
    }
}
