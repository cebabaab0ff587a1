using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine world with the example's scene builders registered.</summary>
public abstract class TestBase
{
    protected TestBase()
    {
        EngineHost.Reset();
        Scenes.RegisterAll();
    }

    protected static GameObject Find(string path) => EngineHost.Find(path);

    protected static T Find<T>(string path) where T : Component => EngineHost.Find(path).GetComponent<T>();
}
