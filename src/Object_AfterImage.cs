using UnityEngine;

/// <summary>
/// After-image trail switch on the player; SuperModeEnd turns it off.
/// </summary>
public class Object_AfterImage : MonoBehaviour
{
    public bool afterImageEnabled;
}
