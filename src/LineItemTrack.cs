using UnityEngine;

/// <summary>
/// A part stretched between two points (a chain, a cable): it sits at start, looks at end, and its
/// z scale is the distance between them.
/// </summary>
public class LineItemTrack : MonoBehaviour
{
    public Transform start;
    public Transform end;

    public void FreshLine()
    {
        transform.position = start.position;
        transform.LookAt(end.position);
        transform.localScale = new Vector3(1, 1, Vector3.Distance(start.position, end.position));
    }
}
