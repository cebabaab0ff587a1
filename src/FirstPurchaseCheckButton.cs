using UnityEngine;

/// <summary>
/// Shows its button only while the first-purchase offer is open (FirstPurchaseSingleton.CheckButtonState).
/// Sits on an object that stays active, above the button it shows or hides.
/// </summary>
public class FirstPurchaseCheckButton : MonoBehaviour
{
    public GameObject button;

    void Start()
    {
        CheckState();
    }

    public void CheckState()
    {
        button.SetActive(FirstPurchaseSingleton.instance.CheckButtonState());
    }

    public static void CheckAllButtonState()
    {
        foreach (FirstPurchaseCheckButton item in FindObjectsOfType<FirstPurchaseCheckButton>())
        {
            item.CheckState();
        }
    }
}
