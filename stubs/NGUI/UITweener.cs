// Stand-in for NGUI's UITweener: runs from its start to its end value over its duration on game time, then stops.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0f;
        OnUpdate(0f);
    }

    protected void Update()
    {
        factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
        OnUpdate(factor);
        if (factor >= 1f) enabled = false;
    }

    protected abstract void OnUpdate(float f);
}
