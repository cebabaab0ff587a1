using UnityEngine;

/// <summary>
/// The job side of the player's bike: its bag, and whether the player drives it (first state) or
/// a job scene holds it.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public BagLoader bagloader;
    // The seat a passenger of a passenger job rides on.
    public PassagerLoader passagerSeat;

    public void SetFirstState(bool canControl)
    {
        GetComponent<RMCRealisticMotorcycleController>().canControl = canControl;
    }
}
