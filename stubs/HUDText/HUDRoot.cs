// Stand-in for Tasharen HUDText's HUDRoot: the object that floating texts are parented to.
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    void Awake()
    {
        go = gameObject;
    }
}
