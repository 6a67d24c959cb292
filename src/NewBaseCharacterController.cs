using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Base of every character (player, opponent, pet, enemy). Each physics step it checks the ground
/// under the GroundCheck_L/C/R children (or under its own pivot when it has none), runs the
/// subclass's FixedUpdateCharacter, then moves the Rigidbody2D by speedVx.
/// </summary>
public class NewBaseCharacterController : MonoBehaviour
{
    [System.NonSerialized] public Animator animator;

    [System.NonSerialized] public ObscuredInt hp = 0;
    [System.NonSerialized] public ObscuredInt hpMax = 0;

    [System.NonSerialized] public float speed;
    [System.NonSerialized] public float speedVx;
    [System.NonSerialized] public float dir = 1.0f;
    [System.NonSerialized] public float basScaleX = 1.0f;
    [System.NonSerialized] public float gravityScale;

    [System.NonSerialized] public bool activeSts;
    [System.NonSerialized] public bool jumped;
    [System.NonSerialized] public bool grounded;
    [System.NonSerialized] public bool superArmor;

    // 발 밑의 MoveObject (없으면 null)
    [System.NonSerialized] public GameObject groundCheck_OnMoveObject;

    protected Transform[] groundCheckList;

    protected virtual void Awake()
    {
        animator = GetComponent<Animator>();
        // Facing comes from the sign of the x scale; basScaleX keeps its size.
        dir = (transform.localScale.x >= 0.0f) ? 1.0f : -1.0f;
        basScaleX = Mathf.Abs(transform.localScale.x);
        activeSts = true;
        gravityScale = GetComponent<Rigidbody2D>().gravityScale;

        string[] names = { "GroundCheck_L", "GroundCheck_C", "GroundCheck_R" };
        System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
        foreach (string name in names)
        {
            Transform tr = transform.Find(name);
            if (tr != null) list.Add(tr);
        }
        groundCheckList = list.ToArray();
    }

    protected virtual void Start()
    {
    }

    protected virtual void FixedUpdate()
    {
        CheckGround();

        FixedUpdateCharacter();

        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(speedVx, rb.velocity.y);
    }

    // A solid (non-trigger) collider of another object under a check point is ground.
    void CheckGround()
    {
        grounded = false;
        groundCheck_OnMoveObject = null;

        if (groundCheckList.Length == 0)
        {
            CheckGroundPoint(transform.position + new Vector3(0.0f, -0.1f, 0.0f));
        }
        foreach (Transform tr in groundCheckList)
        {
            CheckGroundPoint(tr.position);
        }
    }

    void CheckGroundPoint(Vector3 point)
    {
        foreach (Collider2D col in Physics2D.OverlapPointAll(point))
        {
            if (col.isTrigger || col.transform == transform || col.transform.parent == transform) continue;
            grounded = true;
            if (col.tag == "MoveObject")
            {
                groundCheck_OnMoveObject = col.gameObject;
            }
        }
    }

    protected virtual void FixedUpdateCharacter()
    {
    }

    public virtual void ActionMove(float n)
    {
        if (n != 0.0f)
        {
            dir = Mathf.Sign(n);
            speedVx = speed * Mathf.Clamp(Mathf.Abs(n), 0.0f, 1.0f) * dir;
        }
        else
        {
            speedVx = 0.0f;
        }
    }

    // Turns to face the target unless it is within near on the x axis.
    public void ActionLookup(GameObject go, float near = 0.1f)
    {
        float vx = go.transform.position.x - transform.position.x;
        if (Mathf.Abs(vx) > near)
        {
            dir = Mathf.Sign(vx);
        }
    }

    // Moves toward the target; false once it is within near on the x axis.
    public bool ActionMoveToNear(GameObject go, float near)
    {
        float vx = go.transform.position.x - transform.position.x;
        if (Mathf.Abs(vx) > near)
        {
            ActionMove(Mathf.Sign(vx));
            return true;
        }
        return false;
    }

    // Moves away from the target; false once it is at least far away on the x axis.
    public bool ActionMoveToFar(GameObject go, float far)
    {
        float vx = transform.position.x - go.transform.position.x;
        if (Mathf.Abs(vx) < far)
        {
            ActionMove(vx >= 0.0f ? 1.0f : -1.0f);
            return true;
        }
        return false;
    }

    // Knock-back forces; x is taken along the facing, so a negative value pushes backwards.
    public void AddForceAnimatorVx(float vx)
    {
        if (vx != 0.0f)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(vx * dir, 0.0f));
        }
    }

    public void AddForceAnimatorVy(float vy)
    {
        if (vy != 0.0f)
        {
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0.0f, vy));
        }
    }

    public virtual void Dead(bool gameOver)
    {
        if (!activeSts) return;
        activeSts = false;
        speedVx = 0.0f;
        animator.SetTrigger("Dead");
    }

    // Stores HP and reports whether the character has none left.
    public virtual bool SetHP(int _hp, int _hpMax)
    {
        hp = _hp;
        hpMax = _hpMax;
        return hp <= 0;
    }
}
