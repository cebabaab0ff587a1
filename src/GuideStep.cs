using UnityEngine;

/// <summary>
/// One step of the guide: a pointer that stays on guideBtn, the button it points the player at.
/// </summary>
public class GuideStep : MonoBehaviour
{
    public GameObject guideBtn;

    void Update()
    {
        if (guideBtn != null)
        {
            transform.position = guideBtn.transform.position;
        }
    }
}
