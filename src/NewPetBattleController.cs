/*
 * Drives a pet character in battle on top of NewBaseCharacterController. Movement and action
 * requests become Animator triggers. Each physics step, FixedUpdateCharacter reads the animator's
 * current state to set horizontal speed and facing. ActionMove stores a signed speed and the
 * breakEnabled flag, and FixedUpdateCharacter later decays that speed or zeroes it. Static helpers
 * find the instance through the PetBattle tag, and FetActionSound maps event indices to shared
 * sound clips.
 */
using UnityEngine;
using System.Collections;
using GameDataEditor;
using System.Collections.Generic;

public class NewPetBattleController : NewBaseCharacterController
{
    //======================================== SYSTEM
    [System.NonSerialized]
    public float groundY;

    // 캐릭터 동작 조작
    private EffectManager_old effectManager;

    // 동작 관련
    private volatile bool atkInputEnabled;
    private volatile bool atkInputNow;

    /// <summary>
    /// Applied to speedVx once per physics step while braking: from 12 the speed goes 9.6, then
    /// 7.68, then about 6.14.
    /// </summary>
    private float groundFriction = 0.8f;
    [Range(0.1f, 100f)]
    public float initSpeed = 12;
    private bool breakEnabled = true;

    public static readonly int ANISTS_Idle = Animator.StringToHash("Base Layer.Pet_Idle");
    public static readonly int ANISTS_Run = Animator.StringToHash("Base Layer.Pet_Run");
    public static readonly int ANISTS_Dead = Animator.StringToHash("Base Layer.Pet_Dead");
    // 공격
    public static readonly int ANISTS_N_ATK = Animator.StringToHash("Base Layer.Pet_ATK_A");

    public static GameObject GetPetBattleGameObject()
    {
        // Every helper here runs a fresh tag search on each call; this one returns null when no
        // object carries the tag.
        return GameObject.FindGameObjectWithTag("PetBattle");
    }

    public static Transform GetPetBattleTranform()
    {
        return GameObject.FindGameObjectWithTag("PetBattle").transform;
    }
    public static NewPetBattleController GetPetBattleController()
    {
        return GameObject.FindGameObjectWithTag("PetBattle").GetComponent<NewPetBattleController>();
    }

    public static Animator GetPetBattleAnimator()
    {
        return GameObject.FindGameObjectWithTag("PetBattle").GetComponent<Animator>();
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        effectManager = FindObjectOfType<EffectManager_old>();
    }

    protected override void FixedUpdateCharacter()
    {
        AnimatorStateInfo _aniSts = animator.GetCurrentAnimatorStateInfo(0);

        // During the attack and dead states the pet is held still by zeroing speed, and the facing
        // update is skipped, so the sprite cannot flip mid-animation.
        if (_aniSts.fullPathHash == ANISTS_N_ATK || _aniSts.fullPathHash == ANISTS_Dead)
        {
            speedVx = 0;
        }
        else
        {
            transform.localScale = new Vector3(basScaleX * dir, transform.localScale.y, transform.localScale.z);
            if (breakEnabled)
            {
                speedVx = speedVx * groundFriction;
            }
        }
    }

    public void EnebleAttackInput()
    {
        atkInputEnabled = true;
    }

    public void SetNextAttack(string name)
    {
        // The flag is consumed before playing, so one pending input yields exactly one Play call.
        if (atkInputNow)
        {
            atkInputNow = false;
            animator.Play(name);
        }
    }

    //======================================== 이동관련
    public override void ActionMove(float n)
    {
        if (activeSts == false) { return; }
        float preDir = dir;
        breakEnabled = false;
        // Taking the absolute value and then clamping keeps the magnitude in 0..1: n = -2 gives nn
        // = 1, dir = -1 and speedVx = -12 with the default initSpeed.
        float nn = Mathf.Clamp(Mathf.Abs(n), -1, 1);		// 0 ~ 1

        if (n != 0)
        {
            // 방향
            dir = Mathf.Sign(n);
            speedVx = initSpeed * nn * dir;
            animator.SetTrigger("Run");
        }
        else
        {
            // Zero input leaves speedVx untouched and lets groundFriction bring it down over the
            // following steps.
            breakEnabled = true;
            animator.SetTrigger("Idle");
        }

        // A change of direction turns braking back on, so the speed just set starts decaying at
        // once.
        if (preDir != dir)
        {
            breakEnabled = true;
        }
    }

    public void ActionJump()
    {
        animator.SetTrigger("Jump");
    }

    public void ActionATC()
    {
        animator.SetTrigger("Action");
    }

    public void ActionJumpAfter()
    {
        jumped = false;
    }

    //======================================== 공격관련
    public void ActionAttack()
    {
        animator.SetTrigger("Attack_A");
    }

    private IEnumerator EffectExcute(int _index)
    {
        switch (_index)
        {
            case 0: effectManager.EffectSelect(_index, gameObject); break;
        }
        yield return 0;
    }

    //======================================== 애니메이션 이벤트 관련
    public override void Dead(bool gameOver)
    {
        AnimatorStateInfo _aniSts = animator.GetCurrentAnimatorStateInfo(0);
        // Both conditions must hold to skip, so a pet that is still active gets the Dead trigger
        // even if it is already in the dead state.
        if (activeSts == false && _aniSts.fullPathHash == ANISTS_Dead)
        {
            return;
        }
        animator.SetTrigger("Dead");
    }

    //======================================== SOUND ACTION
    public void FetActionSound(int _actionIndex)
    {
        // Indices outside 0..4 play nothing.
        switch (_actionIndex)
        {
            case 0: PeltaTixSound.instance.CSE_CA_JUMP.Play(); break;
            case 1: PeltaTixSound.instance.CSE_CA_ATK_N.Play(); break;
            case 2: PeltaTixSound.instance.CSE_CA_DEAD.Play(); break;
            case 3: PeltaTixSound.instance.CSE_CA_HIT.Play(); break;
            case 4: PeltaTixSound.instance.CSE_CA_FOOT.Play(); break;
        }
    }
}
