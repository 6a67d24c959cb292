using UnityEngine;

/// <summary>
/// Enemy character. NewStageGM sets initHpMax, initSpeed and _enemyGoldNum right after spawning, so
/// they are applied in Start (and again by AwakeStart for reused challenge-mode monsters). Every
/// hit adds to the combo; a kill pays the gold and exp and takes the enemy out of its wave.
/// </summary>
public class NewEnemyController : NewBaseCharacterController
{
    public int initHpMax;
    public int initSpeed;
    public int _enemyGoldNum;

    // 공격 1회에 한 번만 맞도록 NewPlayerBodyCollider가 끈다
    [System.NonSerialized] public bool attackEnabled;
    public Vector2 attackNockBackVector;

    private NewStageGM newStageGM;
    private NewEnemyMain enemyMain;
    private bool running;

    protected override void Start()
    {
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        enemyMain = GetComponent<NewEnemyMain>();
        if (activeSts) AwakeStart();    // 시작 전에 죽은 적 (보스 처치 후 정리) 은 되살리지 않는다
    }

    public void AwakeStart()
    {
        hpMax = initHpMax;
        hp = hpMax;
        speed = initSpeed;
        speedVx = 0.0f;
        running = false;
        attackEnabled = false;
        activeSts = true;
    }

    protected override void FixedUpdateCharacter()
    {
        transform.localScale = new Vector3(basScaleX * dir, transform.localScale.y, transform.localScale.z);
    }

    // Run/Idle are triggered only when the enemy starts or stops moving, so an attack that the AI
    // starts while standing is not cut off by its repeated ActionMove(0) calls.
    public override void ActionMove(float n)
    {
        if (!activeSts) return;
        if (n != 0.0f)
        {
            dir = Mathf.Sign(n);
            speedVx = speed * Mathf.Clamp(Mathf.Abs(n), 0.0f, 1.0f) * dir;
            if (!running) animator.SetTrigger("Run");
            running = true;
        }
        else
        {
            speedVx = 0.0f;
            if (running) animator.SetTrigger("Idle");
            running = false;
        }
    }

    public void ActionJump()
    {
        if (!activeSts || !grounded) return;
        jumped = true;
        animator.SetTrigger("Jump");
        GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
    }

    // The damage dealt to the player comes from NewEnemyMain.enemyAttackNum (NewPlayerBodyCollider);
    // the number given here is the subclass's own table value and is not used.
    public void ActionAttack(string atkname, int damage)
    {
        if (!activeSts) return;
        attackEnabled = true;
        animator.SetTrigger(atkname);
    }

    // noHitMotion: no hit reaction. forceDead: dies at once with no reward (the boss-death sweep).
    public void ActionDamage(int damage, bool noHitMotion, bool forceDead)
    {
        if (!activeSts) return;

        if (forceDead)
        {
            SetHP(0, hpMax);
            Dead(false);
            return;
        }

        newStageGM.AddCombo();

        if (!noHitMotion && !superArmor)
        {
            animator.SetTrigger("Hit");
            speedVx = 0.0f;
            running = false;
        }

        if (SetHP(hp - damage, hpMax))
        {
            NewStageGM._goldNum += _enemyGoldNum;
            newStageGM.UserExpInc(enemyMain.enemyExpNum);
            Dead(false);
        }
    }

    public override void Dead(bool gameOver)
    {
        if (!activeSts) return;
        base.Dead(gameOver);
        attackEnabled = false;
        Invoke("DeadEnd", 1.0f);
    }

    // Leaves the wave: pooled challenge-mode monsters are switched off, all others destroyed, so
    // CheckEnemy / UnLimitCheckEnemy see the wave empty.
    void DeadEnd()
    {
        if (System.Array.IndexOf(newStageGM.UnLimit_Monster, gameObject) >= 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
