using UnityEngine;

public enum NEWFIREBULLET_Book
{
    ANGLE,      // 각도 발사체
    HOMING,     // 유도탄
    HOMING_Z,   // z축 유도탄
}

/// <summary>
/// Bullet base of the book (skill preview) scene. A bullet flies along angle at speed, to the side
/// its owner faces, growing and speeding up as set, and is destroyed lifeTime seconds after it
/// starts. NewFireBullet_01_Book overrides Start and FixedUpdateOther with the homing shot.
/// </summary>
public class NewFireBullet_Book : MonoBehaviour
{
    [System.NonSerialized] public Transform ownwer;
    [System.NonSerialized] public GameObject targetObject;
    [System.NonSerialized] public Vector3 posTarget;

    public NEWFIREBULLET_Book fireType = NEWFIREBULLET_Book.ANGLE;

    public float speedV = 10.0f;
    public float speedA = 0.0f;
    public float angle = 0.0f;

    public float homingTime = 0.0f;
    public float homingAngleV = 0.0f;
    public float homingAngleA = 0.0f;

    public Vector3 bulletScaleV = Vector3.zero;
    public Vector3 bulletScaleA = Vector3.zero;

    public float lifeTime = 3.0f;

    [System.NonSerialized] public bool attackEnabled;

    [System.NonSerialized] public float speed = 0.0f;
    [System.NonSerialized] public float fireTime;
    [System.NonSerialized] public float homingAngle;
    [System.NonSerialized] public Quaternion homingRotate;

    public virtual void Start()
    {
        if (!ownwer) return;

        // A bullet fired by an owner facing left (negative x scale) flies to the left.
        speed = (ownwer.localScale.x < 0.0f) ? -speedV : speedV;

        fireTime = Time.fixedTime;
        homingAngle = angle;
        attackEnabled = true;
        Destroy(gameObject, lifeTime);
    }

    void FixedUpdate()
    {
        FixedUpdateOther();
    }

    public virtual void FixedUpdateOther()
    {
        GetComponent<Rigidbody2D>().velocity = Quaternion.Euler(0, 0, angle) * new Vector3(speed, 0, 0);

        //가속
        speed += speedA * Time.fixedDeltaTime;

        //총알 확대
        transform.localScale += bulletScaleV;
        bulletScaleV += bulletScaleA * Time.fixedDeltaTime;
    }
}
