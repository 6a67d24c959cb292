// Stand-in for the end of an effect in the engine (a particle system or clip that destroys its object when done): the
// scene table gives it to what a skill puts down and leaves, which then ends its seconds after it starts.
using UnityEngine;

public class EffectEnd : MonoBehaviour
{
    public float seconds = 1f;

    void Start()
    {
        Destroy(gameObject, seconds);
    }
}
