using UnityEngine;
using DG.Tweening;

public class LightChange : MonoBehaviour
{
    Light slight;
    // Use this for initialization
    void Start()
    {

        slight = GetComponent<Light>();
        Sequence sequence = DOTween.Sequence();
        // With yoyo, the loop runs red, green, blue and then plays back in reverse, so there is no
        // jump between colours.
        sequence.Append(slight.DOColor(Color.red, 0.5f));
        sequence.Append(slight.DOColor(Color.green, 0.5f));
        sequence.Append(slight.DOColor(Color.blue, 0.5f)).SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
