using UnityEngine;

/// <summary>
/// One step of the guide; guideBtn is the button it points the player at.
/// </summary>
public class GuideStep : MonoBehaviour
{
    public GameObject guideBtn;
}
