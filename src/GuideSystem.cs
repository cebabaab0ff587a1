using UnityEngine;

/// <summary>
/// The first-play guide; CurrentGuide is the step shown now.
/// </summary>
public class GuideSystem : MonoBehaviour
{
    public GuideStep CurrentGuide;
}
