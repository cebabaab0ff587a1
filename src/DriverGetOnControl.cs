using UnityEngine;

/// <summary>
/// Getting the rider off and on the bike; guyControl walks the rider during job scenes.
/// </summary>
public class DriverGetOnControl : MonoBehaviour
{
    public GuyControl guyControl;
}
