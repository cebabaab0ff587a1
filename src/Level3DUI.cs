using UnityEngine;

/// <summary>
/// The 3D menu of a station, on the station's screen object; its buttons call the station
/// behaviour (watch an ad, go to the garage, buy oil, back).
/// </summary>
public class Level3DUI : MonoBehaviour
{
    public GameObject buttons;

    public void showUI()
    {
        buttons.SetActive(true);
    }

    public void hideUI()
    {
        buttons.SetActive(false);
    }
}
