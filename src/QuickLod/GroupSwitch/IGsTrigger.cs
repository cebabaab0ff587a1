/*
 * Exposes a read-only triggered flag and a read-only name string.
 */
namespace QuickLod.GroupSwitch
{
    public interface IGsTrigger
    {
        bool IsTriggered { get; }
        string Name { get; }
    }
}
