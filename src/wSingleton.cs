using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the T in the scene, or a new one on its own object.
/// </summary>
public class wSingleton<T> : MonoBehaviour where T : wSingleton<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            if (instance == null)
            {
                GameObject root = new GameObject();
                root.name = typeof(T).Name;
                instance = root.AddComponent<T>();
            }
            return instance;
        }
    }
}
