using UnityEngine;

public enum NewCAMERATARGET
{
    PLAYER,         // 플레이어 위치를 따라감
    PLAYER_GROUND,  // 플레이어가 땅에 있을 때의 높이를 따라감 (점프 중에는 높이 유지)
}

/// <summary>
/// Follow camera on the main camera. Each frame it centres on the player (plus margin) and applies
/// the projection and sizes of param; hit zooms from AddCameraSize ease back to zero.
/// </summary>
public class NewCameraFollow : MonoBehaviour
{
    [System.Serializable]
    public class Param
    {
        public NewCAMERATARGET tragetType = NewCAMERATARGET.PLAYER;
        public Vector2 margin = Vector2.zero;
        public bool orthographicEnabled = true;
        public float screenOGSize = 5.0f;
        public float screenPSSize = 50.0f;
    }

    public Param param = new Param();

    private Camera cam;
    private float screenOGSizeAdd = 0.0f;
    private float screenPSSizeAdd = 0.0f;
    private float targetY;

    void Awake()
    {
        cam = GetComponent<Camera>();
        targetY = transform.position.y;
    }

    // NewCameraTrigger 가 넘겨준 설정으로 바꾼다
    public void SetCamera(Param cameraPara)
    {
        param = cameraPara;
    }

    public void AddCameraSize(float ogAdd, float psAdd)
    {
        screenOGSizeAdd += ogAdd;
        screenPSSizeAdd += psAdd;
    }

    void LateUpdate()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            if (param.tragetType == NewCAMERATARGET.PLAYER || player.GetComponent<NewBaseCharacterController>().grounded)
            {
                targetY = player.transform.position.y;
            }
            transform.position = new Vector3(player.transform.position.x + param.margin.x, targetY + param.margin.y, transform.position.z);
        }

        screenOGSizeAdd *= 0.9f;
        screenPSSizeAdd *= 0.9f;
        cam.orthographic = param.orthographicEnabled;
        cam.orthographicSize = param.screenOGSize + screenOGSizeAdd;
        cam.fieldOfView = param.screenPSSize + screenPSSizeAdd;
    }
}
