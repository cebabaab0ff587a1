using UnityEngine;

/// <summary>
/// Whether the player rides this vehicle now (GoUpTriger sets it on ride and unride).
/// </summary>
public class VehicleController : MonoBehaviour
{
    public bool isCanUse;
}
