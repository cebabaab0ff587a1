namespace GameDataEditor
{
    /// <summary>
    /// Key is a GDEItemTypeDataKeys name; the key is all the code reads.
    /// </summary>
    public class GDEItemTypeData : GDEDataBase
    {
    }
}
