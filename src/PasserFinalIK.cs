using UnityEngine;

/// <summary>
/// The receiver's reaching hand: a parcel handed over ends in it.
/// </summary>
public class PasserFinalIK : MonoBehaviour
{
    public Transform hand;

    public void TakeItem(Item item)
    {
        item.AttachTo(hand);
    }
}
