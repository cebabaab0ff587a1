/// <summary>
/// A mission of a level: set up, started, completed.
/// </summary>
public class MissionNode : EasyPrefabExData
{
    public bool isStart;
    public bool isComplete;

    public virtual void MissionInit()
    {
        isStart = false;
        isComplete = false;
    }

    public virtual void MissionStart()
    {
        isStart = true;
    }

    public virtual void MissionComplete()
    {
        isStart = false;
        isComplete = true;
    }
}
