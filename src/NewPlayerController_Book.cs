/*
 * Drives the player character by turning Move, Jump, Attack and Damage calls into Animator
 * triggers and horizontal speed, and by picking sounds and effects by integer index. Awake builds
 * the floating damage-text HUD, records the corners of the enemy detection box and then disables
 * that box; Start finds the effect manager. ActionMove sets speedVx and the breakEnabled flag,
 * which FixedUpdateCharacter uses to decay speed, and any attack, hit or death state forces
 * speedVx to zero there. Normal attacks chain in steps: EnebleAttackInput opens a window,
 * ActionAttack records a press inside it, and SetNextAttack plays the next state only if such a
 * press was recorded.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerController_Book : NewBaseCharacterController {
    // 애니메이션 리스트
    public static readonly int ANISTS_Idle = Animator.StringToHash ("Base Layer.Player_Idle");
    public static readonly int ANISTS_Run = Animator.StringToHash ("Base Layer.Player_Run");
    public static readonly int ANISTS_Jump = Animator.StringToHash ("Base Layer.Player_Jump");
    public static readonly int ANISTS_Hit01 = Animator.StringToHash ("Base Layer.Player_Hit01");
    public static readonly int ANISTS_Hit02 = Animator.StringToHash ("Base Layer.Player_Hit02");
    public static readonly int ANISTS_Dead = Animator.StringToHash ("Base Layer.Player_Dead");
    public static readonly int ANISTS_N_ATK = Animator.StringToHash ("Base Layer.Player_N_ATK");
    public static readonly int ANISTS_S1_ATK = Animator.StringToHash ("Base Layer.Player_S1_ATK");
    public static readonly int ANISTS_S2_ATK = Animator.StringToHash ("Base Layer.Player_S2_ATK");
    public static readonly int ANISTS_S3_ATK = Animator.StringToHash ("Base Layer.Player_S3_ATK");
    public static readonly int ANISTS_S4_ATK = Animator.StringToHash ("Base Layer.Player_S4_ATK");
    
    // 적 감지 영역
    [System.NonSerialized]
    public Vector3 enemyActiveZonePointA;
    /// <summary>
    /// Upper-right corner of the same box, in the same local space as point A.
    /// </summary>
    [System.NonSerialized]
    public Vector3 enemyActiveZonePointB;
    
    // 이동 지면
    [System.NonSerialized]
    public float groundY;
    
    // NGUI
    public GameObject PlayerHUDText;
    /// <summary>
    /// Replaced in Awake by the HUDText found in the instantiated PlayerHUDText prefab, so any
    /// inspector value is overwritten.
    /// </summary>
    public HUDText playerDMGText;
    private EffectManager_old effectManager;
    
    // 공격 관련
    private volatile bool atkInputEnabled = false;
    /// <summary>
    /// atkInputNow is set by ActionAttack only while atkInputEnabled is true, and SetNextAttack
    /// consumes it; together they allow at most one buffered combo press per opened window.
    /// </summary>
    private volatile bool atkInputNow = false;

    /// <summary>
    /// Horizontal top speed: ActionMove multiplies it by the clamped input value, and PlayerStart
    /// copies it into the inherited speed field.
    /// </summary>
    [Range(0.1f, 100.0f)] public float initSpeed = 12;

    // 데미지
    public int initAttackDamage = 20;
    public int s1AttackDamage = 30;
    public int s2AttackDamage = 50;
    public int s3AttackDamage = 100;
    public int s4AttackDamage = 200;

    // 이동 약간 미끄러짐
    private float groundFriction = 0.8f;
    /// <summary>
    /// groundFriction is the multiplier applied on each FixedUpdateCharacter call while
    /// breakEnabled is true: from 12, speedVx falls to 9.6, then 7.68, then about 6.14. ActionMove
    /// clears breakEnabled and then sets it again when input is zero or facing flips; the airborne
    /// check in FixedUpdateCharacter clears it once.
    /// </summary>
    private bool breakEnabled = true;

    /// <summary>
    /// Each static accessor runs a fresh search for the object tagged Player; with no such object
    /// this one returns null, and the other three throw NullReferenceException when they read a
    /// member off that null.
    /// </summary>
    public static GameObject GetGameObject() {
        return GameObject.FindGameObjectWithTag("Player");
    }

    public static Transform GetTranform() {
        return GameObject.FindGameObjectWithTag("Player").transform;
    }

    public static NewPlayerController_Book GetController() {
        return GameObject.FindGameObjectWithTag("Player").GetComponent<NewPlayerController_Book>();
    }

    public static Animator GetAnimator() {
        return GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
    }
    
    protected override void Awake () {
        base.Awake();

        // 가비지 컬렉션
        System.GC.Collect();

        // 플레이어 HUD
        GameObject tempPlayerHUDText = NGUITools.AddChild(HUDRoot.go, PlayerHUDText);
        // AddChild instantiates the HUD prefab under HUDRoot.go; the damage text component is then
        // taken from the new instance's children.
        tempPlayerHUDText.name = "PlayerHUDText";
        playerDMGText = tempPlayerHUDText.GetComponentInChildren<HUDText>();
        // UIFollowTarget keeps the HUD instance over the child named HUDTarget; if that child is
        // missing, Awake throws at this point.
        UIFollowTarget uIFollowTarget = tempPlayerHUDText.AddComponent<UIFollowTarget>();
        uIFollowTarget.target = transform.FindChild("HUDTarget").transform;

        // 적이 감지하는 액티브존
        BoxCollider2D tempCollider_EnemyActiveZone = transform.Find("Collider_EnemyActiveZone").GetComponent<BoxCollider2D>();
        // Each corner is offset ± half the size: offset (0, 1) with size (4, 2) gives A = (-2, 0)
        // and B = (2, 2). Both are read before the next step deactivates the zone's GameObject.
        enemyActiveZonePointA = new Vector3(tempCollider_EnemyActiveZone.offset.x - tempCollider_EnemyActiveZone.size.x / 2.0f,
            tempCollider_EnemyActiveZone.offset.y - tempCollider_EnemyActiveZone.size.y / 2.0f);
        enemyActiveZonePointB = new Vector3(tempCollider_EnemyActiveZone.offset.x + tempCollider_EnemyActiveZone.size.x / 2.0f,
            tempCollider_EnemyActiveZone.offset.y + tempCollider_EnemyActiveZone.size.y / 2.0f);
        // Deactivating the child also disables its collider; from here on, only the two stored
        // corners represent the zone.
        tempCollider_EnemyActiveZone.transform.gameObject.SetActive(false);

        // Reassigns the damage values to the same numbers as the field initializers, so inspector
        // edits to these fields have no effect after Awake.
        initAttackDamage = 20;
        s1AttackDamage = 30;
        s2AttackDamage = 50;
        s3AttackDamage = 100;
        s4AttackDamage = 200;
    }

    public void PlayerStart() {
        // Sets the inherited speed field from initSpeed; ActionMove itself reads initSpeed
        // directly, not speed.
        this.speed = initSpeed;
    }

    protected override void Start() {
        // Takes the first active EffectManager_old in the scene; case 0 of EffectExcute needs this
        // to be non-null.
        effectManager = GameObject.FindObjectOfType<EffectManager_old>();
    }
    
    protected override void FixedUpdateCharacter() {

        AnimatorStateInfo currentbaseState = animator.GetCurrentAnimatorStateInfo(0);
        // In any attack, hit or death state, horizontal speed is zeroed and the rest of the method
        // is skipped, so facing stays fixed and neither friction nor air drag applies until the
        // state changes.
        if(
            currentbaseState.fullPathHash == ANISTS_N_ATK || 
            currentbaseState.fullPathHash == ANISTS_S1_ATK || 
            currentbaseState.fullPathHash == ANISTS_S2_ATK || 
            currentbaseState.fullPathHash == ANISTS_S3_ATK || 
            currentbaseState.fullPathHash == ANISTS_S4_ATK || 
            currentbaseState.fullPathHash == ANISTS_Hit01 ||
            currentbaseState.fullPathHash == ANISTS_Hit02 ||
            currentbaseState.fullPathHash == ANISTS_Dead)
        {
            speedVx = 0.0f;
            return;
        }

        // 방향전환
        transform.localScale = new Vector3(basScaleX * dir, transform.localScale.y, transform.localScale.z);

        // 점프시 공기저항
        if(breakEnabled) {
            // Runs on each call while breakEnabled holds, so with no input the player coasts to a
            // stop geometrically instead of halting at once.
            speedVx *= groundFriction;
        }

        // 공중에서 방향키업시 공기저항(약간 미끄러지는 느낌)
        // caution : NGUI에서는 Objec ㅇㅇ가 Null일때 null이라는 출력이 떠서는 안됨!, == null을 Null을 확인하는것이 아님.
        if (jumped && (!grounded) && groundCheck_OnMoveObject == null) {
            // Applies a one-off 0.9 multiplier the first time the player is airborne after a jump
            // and not on a moving object, then clears breakEnabled so the ground friction above
            // stops until ActionMove sets it again. In one call from 12: 12 × 0.8 = 9.6, then 9.6
            // × 0.9 = 8.64.
            if(breakEnabled){
                breakEnabled = false;
                speedVx *= 0.9f;
            }
        }
    }

    // 공격키로 공격 시작
    public void EnebleAttackInput() {
        // Opens the combo window; ActionAttack turns it into a buffered press on the next press
        // made outside the Idle and Run states.
        atkInputEnabled = true;
    }

    public void SetNextAttack(string name) {
        // Plays the given state only if a press was buffered, and consumes that press, so one
        // press advances the combo by one state; without a press the current animation carries on.
        if(atkInputNow) {
            atkInputNow = false;
            animator.Play(name);
        }
    }

    //===============================================================================
    //											이벤트들
    //===============================================================================
    //이동
    public override void ActionMove(float n) {
        // Input is ignored entirely while the inherited activeSts flag is false.
        if (!activeSts) {
            return;
        }

        float prevDir = dir;
        // breakEnabled starts each call as false and is turned back on below only for zero input
        // or a change of facing, so friction acts only while stopping or turning.
        breakEnabled = false;

        // Because the absolute value is taken first, clampN stays in 0..1: n = -0.5 gives 0.5 and
        // n = -2 gives 1.
        float clampN = Mathf.Clamp(Mathf.Abs(n), -1.0f, 1.0f);

        if(grounded) {
            // MoveSpeed is updated only on the ground, so the animation blend keeps its last value
            // while airborne.
            animator.SetFloat("MoveSpeed", clampN);
        }
        
        if(n != 0) {
            dir = Mathf.Sign(n);
            // dir becomes ±1 and speed scales with the size of the input: n = -0.5 with initSpeed
            // 12 gives dir = -1 and speedVx = -6.
            speedVx = initSpeed * clampN * dir;
        } else {
            breakEnabled = true;
            // With zero input, speedVx is left for friction to decay, and the Idle trigger is set
            // on every such call.
            animator.SetTrigger("Idle");
        }

        // A sign change, such as dir going from 1 to -1, turns friction back on for this step so
        // that the old velocity is damped.
        if (prevDir != dir) {
            breakEnabled = true;
        }
    }

    public void ActionJump() {
        AnimatorStateInfo currentbaseState = animator.GetCurrentAnimatorStateInfo(0);
        // A jump is accepted only from the Idle or Run state and only while grounded.
        if (currentbaseState.fullPathHash == ANISTS_Idle || currentbaseState.fullPathHash == ANISTS_Run)
        {
            if (grounded)
            {
                jumped = true;
                animator.SetTrigger("Jump");
                // Sets the rigidbody velocity to (0, 35), which replaces both its vertical and its
                // horizontal parts at that moment.
                transform.GetComponent<Rigidbody2D>().velocity = Vector2.up * 35.0f;
            }
        }
    }

    public void ActionJumpAfter() {
        // Clearing jumped ends the airborne drag check in FixedUpdateCharacter.
        jumped = false;
    }

    // 직업별 공격
    public void ActionAttack() {
        AnimatorStateInfo currentbaseState = animator.GetCurrentAnimatorStateInfo(0);
        // From Idle or Run, a press starts the normal attack; in any other state it counts only
        // while the combo window is open, and it is then buffered for SetNextAttack.
        if (currentbaseState.fullPathHash == ANISTS_Idle || currentbaseState.fullPathHash == ANISTS_Run)
        {
            animator.SetTrigger("N_ATK");
        }
        else if(atkInputEnabled) {
            atkInputEnabled = false;
            atkInputNow = true;
        }
    }

    public void ActionSkillAttack01() {
        // Skill triggers are set whatever the current state is; whether they take effect depends
        // on the Animator's transitions.
        animator.SetTrigger("S1_ATK");
    }


    public void ActionSkillAttack02() {
        animator.SetTrigger("S2_ATK");
    }


    public void ActionSkillAttack03() {
        animator.SetTrigger("S3_ATK");
    }

    public void ActionSkillAttack04() {
        animator.SetTrigger("S4_ATK");
    }


    //이펙트--------------------------------------------------------
    /// <summary>
    /// 이펙트
    /// </summary>
    IEnumerator EffectExcute(int _index)
    {
        // Does its work as soon as it is started and then yields once; index 0 asks the effect
        // manager for effect 0 on this object, while index 1 and any other value do nothing.
        switch (_index)
        {
            case 0:
                effectManager.EffectSelect(_index, gameObject);
                break;
            case 1:
                break;
        }

       yield return 0;
    }

    //데미지---------------------------------------------------------
    /// <summary>
    /// 데미지
    /// </summary>
    /// <param name="damage"></param>
    public void ActionDamage(int damage) {
        if (!activeSts) {
            return;
        }

        // With superArmor set, only the SuperArmor trigger fires and speed is kept. Otherwise
        // Hit02 plays, horizontal speed stops and the rigidbody's gravity scale is reset from the
        // inherited gravityScale.
        if (superArmor) {
            animator.SetTrigger("SuperArmor");
        } else {
            animator.SetTrigger("Hit02");
            speedVx = 0.0f;

            // 강체 중력 반영
            transform.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        }
    }

    public void ArcherActionSound(int _actionIndex)
    {
        // Action sound by index: 0 jump, 1 normal attack, 2 to 5 skills S1 to S4, 6 death, 7 hit,
        // 8 footstep; indices outside 0 to 8 play nothing.
        switch (_actionIndex)
        {
            case 0:
                PeltaTixSound.instance.CSE_CA_JUMP.Play();
                break;
            case 1:
                PeltaTixSound.instance.CSE_CA_ATK_N.Play();
                break;
            case 2:
                PeltaTixSound.instance.CSE_CA_ATK_S1.Play();
                break;
            case 3:
                PeltaTixSound.instance.CSE_CA_ATK_S2.Play();
                break;
            case 4:
                PeltaTixSound.instance.CSE_CA_ATK_S3.Play();
                break;
            case 5:
                PeltaTixSound.instance.CSE_CA_ATK_S4.Play();
                break;
            case 6:
                PeltaTixSound.instance.CSE_CA_DEAD.Play();
                break;
            case 7:
                PeltaTixSound.instance.CSE_CA_HIT.Play();
                break;
            case 8:
                PeltaTixSound.instance.CSE_CA_FOOT.Play();
                break;
        }
    }

    
    public void MagicActionSound(int _actionIndex)
    {
        // Same index mapping as ArcherActionSound, using the CM sound fields.
        switch (_actionIndex)
        {
            case 0:
                PeltaTixSound.instance.CSE_CM_JUMP.Play();
                break;
            case 1:
                PeltaTixSound.instance.CSE_CM_ATK_N.Play();
                break;
            case 2:
                PeltaTixSound.instance.CSE_CM_ATK_S1.Play();
                break;
            case 3:
                PeltaTixSound.instance.CSE_CM_ATK_S2.Play();
                break;
            case 4:
                PeltaTixSound.instance.CSE_CM_ATK_S3.Play();
                break;
            case 5:
                PeltaTixSound.instance.CSE_CM_ATK_S4.Play();
                break;
            case 6:
                PeltaTixSound.instance.CSE_CM_DEAD.Play();
                break;
            case 7:
                PeltaTixSound.instance.CSE_CM_HIT.Play();
                break;
            case 8:
                PeltaTixSound.instance.CSE_CM_FOOT.Play();
                break;
        }
    }

    public void KnightActionSound(int _actionIndex)
    {
        // Same index mapping as ArcherActionSound, using the CK sound fields.
        switch (_actionIndex)
        {
            case 0:
                PeltaTixSound.instance.CSE_CK_JUMP.Play();
                break;
            case 1:
                PeltaTixSound.instance.CSE_CK_ATK_N.Play();
                break;
            case 2:
                PeltaTixSound.instance.CSE_CK_ATK_S1.Play();
                break;
            case 3:
                PeltaTixSound.instance.CSE_CK_ATK_S2.Play();
                break;
            case 4:
                PeltaTixSound.instance.CSE_CK_ATK_S3.Play();
                break;
            case 5:
                PeltaTixSound.instance.CSE_CK_ATK_S4.Play();
                break;
            case 6:
                PeltaTixSound.instance.CSE_CK_DEAD.Play();
                break;
            case 7:
                PeltaTixSound.instance.CSE_CK_HIT.Play();
                break;
            case 8:
                PeltaTixSound.instance.CSE_CK_FOOT.Play();
                break;
        }
    }

    public void ArcherAttackSound(int _attackIndex)
    {
        // Plays the numbered attack clip that matches the index; this set has cases 1 to 12, 14
        // and 15, and any other index plays nothing.
        switch (_attackIndex)
        {
            case 1:
                PeltaTixSound.instance.CSE_CA_ATK_01.Play();
                break;
            case 2:
                PeltaTixSound.instance.CSE_CA_ATK_02.Play();
                break;
            case 3:
                PeltaTixSound.instance.CSE_CA_ATK_03.Play();
                break;
            case 4:
                PeltaTixSound.instance.CSE_CA_ATK_04.Play();
                break;
            case 5:
                PeltaTixSound.instance.CSE_CA_ATK_05.Play();
                break;
            case 6:
                PeltaTixSound.instance.CSE_CA_ATK_06.Play();
                break;
            case 7:
                PeltaTixSound.instance.CSE_CA_ATK_07.Play();
                break;
            case 8:
                PeltaTixSound.instance.CSE_CA_ATK_08.Play();
                break;
            case 9:
                PeltaTixSound.instance.CSE_CA_ATK_09.Play();
                break;
            case 10:
                PeltaTixSound.instance.CSE_CA_ATK_10.Play();
                break;
            case 11:
                PeltaTixSound.instance.CSE_CA_ATK_11.Play();
                break;
            case 12:
                PeltaTixSound.instance.CSE_CA_ATK_12.Play();
                break;
            case 14:
                PeltaTixSound.instance.CSE_CA_ATK_14.Play();
                break;
            case 15:
                PeltaTixSound.instance.CSE_CA_ATK_15.Play();
                break;
        }
    }

    public void MagicAttackSound(int _attackIndex)
    {
        // Cases 1 to 15 map to the matching CM attack clip; any other index plays nothing.
        switch (_attackIndex)
        {
            case 1:
                PeltaTixSound.instance.CSE_CM_ATK_01.Play();
                break;
            case 2:
                PeltaTixSound.instance.CSE_CM_ATK_02.Play();
                break;
            case 3:
                PeltaTixSound.instance.CSE_CM_ATK_03.Play();
                break;
            case 4:
                PeltaTixSound.instance.CSE_CM_ATK_04.Play();
                break;
            case 5:
                PeltaTixSound.instance.CSE_CM_ATK_05.Play();
                break;
            case 6:
                PeltaTixSound.instance.CSE_CM_ATK_06.Play();
                break;
            case 7:
                PeltaTixSound.instance.CSE_CM_ATK_07.Play();
                break;
            case 8:
                PeltaTixSound.instance.CSE_CM_ATK_08.Play();
                break;
            case 9:
                PeltaTixSound.instance.CSE_CM_ATK_09.Play();
                break;
            case 10:
                PeltaTixSound.instance.CSE_CM_ATK_10.Play();
                break;
            case 11:
                PeltaTixSound.instance.CSE_CM_ATK_11.Play();
                break;
            case 12:
                PeltaTixSound.instance.CSE_CM_ATK_12.Play();
                break;
            case 13:
                PeltaTixSound.instance.CSE_CM_ATK_13.Play();
                break;
            case 14:
                PeltaTixSound.instance.CSE_CM_ATK_14.Play();
                break;
            case 15:
                PeltaTixSound.instance.CSE_CM_ATK_15.Play();
                break;

        }
    }

    public void KnightAttackSound(int _attackIndex)
    {
        // Cases 1 to 20 map to the matching CK attack clip; any other index plays nothing.
        switch (_attackIndex)
        {
            case 1:
                PeltaTixSound.instance.CSE_CK_ATK_01.Play();
                break;
            case 2:
                PeltaTixSound.instance.CSE_CK_ATK_02.Play();
                break;
            case 3:
                PeltaTixSound.instance.CSE_CK_ATK_03.Play();
                break;
            case 4:
                PeltaTixSound.instance.CSE_CK_ATK_04.Play();
                break;
            case 5:
                PeltaTixSound.instance.CSE_CK_ATK_05.Play();
                break;
            case 6:
                PeltaTixSound.instance.CSE_CK_ATK_06.Play();
                break;
            case 7:
                PeltaTixSound.instance.CSE_CK_ATK_07.Play();
                break;
            case 8:
                PeltaTixSound.instance.CSE_CK_ATK_08.Play();
                break;
            case 9:
                PeltaTixSound.instance.CSE_CK_ATK_09.Play();
                break;
            case 10:
                PeltaTixSound.instance.CSE_CK_ATK_10.Play();
                break;
            case 11:
                PeltaTixSound.instance.CSE_CK_ATK_11.Play();
                break;
            case 12:
                PeltaTixSound.instance.CSE_CK_ATK_12.Play();
                break;
            case 13:
                PeltaTixSound.instance.CSE_CK_ATK_13.Play();
                break;
            case 14:
                PeltaTixSound.instance.CSE_CK_ATK_14.Play();
                break;
            case 15:
                PeltaTixSound.instance.CSE_CK_ATK_15.Play();
                break;
            case 16:
                PeltaTixSound.instance.CSE_CK_ATK_16.Play();
                break;
            case 17:
                PeltaTixSound.instance.CSE_CK_ATK_17.Play();
                break;
            case 18:
                PeltaTixSound.instance.CSE_CK_ATK_18.Play();
                break;
            case 19:
                PeltaTixSound.instance.CSE_CK_ATK_19.Play();
                break;
            case 20:
                PeltaTixSound.instance.CSE_CK_ATK_20.Play();
                break;
            
        }
    }
}
