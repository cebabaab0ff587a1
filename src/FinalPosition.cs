using UnityEngine;

/// <summary>
/// Marks the UI object of the scene that dialogs and widgets are put under.
/// </summary>
public class FinalPosition : MonoBehaviour
{
    /// <summary>The marked object, or null (the scene root) when the scene has none.</summary>
    public static Transform GetFWindow()
    {
        FinalPosition window = FindObjectOfType<FinalPosition>();
        return window != null ? window.transform : null;
    }
}
