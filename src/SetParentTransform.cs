/*
 * Reparents this object under targetParent once, in Awake or Start depending on initInAwake, or on
 * demand from the Inspector context menu.
 */
using UnityEngine;
public class SetParentTransform : MonoBehaviour
{
    public Transform targetParent;
    public bool initInAwake;
    public bool worldPositionStays = true;
    void Awake()
    {
        if (initInAwake)
            Init();
    }
    void Start()
    {
        if (!initInAwake)
            Init();
    }
    void Init ()
    {
        SetTargetParent();
    }
    [ContextMenu("SetTargetParent")]
    public void SetTargetParent ()
    {
        // A null targetParent moves the object to the scene root.
        transform.SetParent(targetParent, worldPositionStays);
    }
}
