// Stand-in for NGUI's UIScrollView: ResetPosition scrolls back to where the view started.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.localPosition;
    }

    public void ResetPosition()
    {
        transform.localPosition = startPosition;
    }
}
