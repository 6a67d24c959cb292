/*
 * Caches its Animator in Awake; RequireComponent ensures a SpriteRenderer and Animator exist.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Animator))]
public class ZALDANOAniController : MonoBehaviour
{

    private Animator animator;

    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }
}
