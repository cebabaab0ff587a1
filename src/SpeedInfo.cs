using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The speed readout of the HUD, in whole units.
/// </summary>
public class SpeedInfo : MonoBehaviour
{
    public Text speedText;

    public void SetSpeed(float speed)
    {
        speedText.text = ((int)speed).ToString();
    }
}
