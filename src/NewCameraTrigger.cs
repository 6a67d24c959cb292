using UnityEngine;

/// <summary>
/// Trigger area (tag "CameraTrigger") that hands its camera settings to NewCameraFollow when the
/// player's body enters it (NewPlayerBodyCollider).
/// </summary>
public class NewCameraTrigger : MonoBehaviour
{
    public NewCameraFollow.Param param = new NewCameraFollow.Param();
}
