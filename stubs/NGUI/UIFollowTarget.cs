// Stand-in for NGUI's UIFollowTarget: keeps its object over the target.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        if (target != null) transform.position = target.position;
    }
}
