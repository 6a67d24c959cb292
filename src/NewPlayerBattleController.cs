/*
 * Drives the battle-mode player character: it moves, jumps, attacks and takes damage through its
 * Animator state, and keeps hit points in step with the on-screen health display. Input methods
 * such as ActionMove, ActionJump and ActionAttack set speedVx, direction and animator triggers.
 * FixedUpdateCharacter then reads the current animator state each physics step, either freezing
 * horizontal speed or applying braking. ActionDamage and PetFuncHPReturn change hp using pet bonus
 * slots read from the NewStageGM found in Awake. Every hp change ends in
 * NewStageGM.BattleHPDisplay, and a fatal hit runs Dead, which reports the result through GameOver
 * two scaled seconds later.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NewPlayerBattleController : NewBaseCharacterController
{
    /// <summary>
    /// Full-path hashes of the base-layer states, compared against AnimatorStateInfo.fullPathHash
    /// to decide what the character is allowed to do in the current state.
    /// </summary>
    public static readonly int ANISTS_Idle = Animator.StringToHash("Base Layer.Player_Idle");

    public static readonly int ANISTS_Run = Animator.StringToHash("Base Layer.Player_Run");

    public static readonly int ANISTS_Jump = Animator.StringToHash("Base Layer.Player_Jump");

    public static readonly int ANISTS_Hit01 = Animator.StringToHash("Base Layer.Player_Hit01");

    public static readonly int ANISTS_Hit02 = Animator.StringToHash("Base Layer.Player_Hit02");

    public static readonly int ANISTS_Dead = Animator.StringToHash("Base Layer.Player_Dead");

    public static readonly int ANISTS_N_ATK = Animator.StringToHash("Base Layer.Player_N_ATK");

    public static readonly int ANISTS_S1_ATK = Animator.StringToHash("Base Layer.Player_S1_ATK");

    public static readonly int ANISTS_S2_ATK = Animator.StringToHash("Base Layer.Player_S2_ATK");

    public static readonly int ANISTS_S3_ATK = Animator.StringToHash("Base Layer.Player_S3_ATK");

    public static readonly int ANISTS_S4_ATK = Animator.StringToHash("Base Layer.Player_S4_ATK");

    [NonSerialized]
    public Vector3 enemyActiveZonePointA;

    [NonSerialized]
    public Vector3 enemyActiveZonePointB;

    [Range(0.1f, 100f)]
    public float initSpeed = 12f;

    public int initAttackDamage = 20;

    public int s1AttackDamage = 30;

    public int s2AttackDamage = 50;

    public int s3AttackDamage = 100;

    public int s4AttackDamage = 200;

    [NonSerialized]
    public float groundY;

    public GameObject[] itemObjectList;

    public GameObject PlayerHUDText;

    public HUDText playerDMGText;

    private EffectManager_old effectManager;

    /// <summary>
    /// Opened by EnebleAttackInput and consumed by ActionAttack, so a press during an attack is
    /// buffered only while this window is open.
    /// </summary>
    private volatile bool atkInputEnabled;

    /// <summary>
    /// Set by ActionAttack when a press was buffered; SetNextAttack plays the next state only while
    /// this is true and clears it, so one press advances the chain by one step.
    /// </summary>
    private volatile bool atkInputNow;

    /// <summary>
    /// While true, FixedUpdateCharacter multiplies speedVx by groundFriction every step. ActionMove
    /// clears it while input is held and sets it again when input stops or the direction flips.
    /// </summary>
    private bool breakEnabled = true;

    /// <summary>
    /// Applied per fixed step, so a speed of 12 decays to 9.6, then 7.68, then about 6.14.
    /// </summary>
    private float groundFriction = 0.8f;

    /// <summary>
    /// Set by each ActionDamage roll; _criticalNum holds the multiplier of the last critical hit.
    /// </summary>
    private bool _isCritical;

    private float _criticalNum;
    private NewStageGM newStageGM;

    /// <summary>
    /// Each call searches the scene by the "PlayerBattle" tag. GetGameObject returns null when no
    /// object has that tag, and the other three finders then dereference null.
    /// </summary>
    public static GameObject GetGameObject()
    {
        return GameObject.FindGameObjectWithTag("PlayerBattle");
    }

    public static Transform GetTranform()
    {
        return GameObject.FindGameObjectWithTag("PlayerBattle").transform;
    }

    public static NewPlayerBattleController GetController()
    {
        return GameObject.FindGameObjectWithTag("PlayerBattle").GetComponent<NewPlayerBattleController>();
    }

    public static Animator GetAnimator()
    {
        return GameObject.FindGameObjectWithTag("PlayerBattle").GetComponent<Animator>();
    }

    /// <summary>
    /// Creates this character's damage-number HUD under HUDRoot.go and makes it follow the child
    /// transform named "HUDTarget". playerDMGText must exist before ActionDamage or PetFuncHPReturn
    /// runs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        this.newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        GameObject tempPlayerHUDText = NGUITools.AddChild(HUDRoot.go, this.PlayerHUDText);
        tempPlayerHUDText.name = "PlayerHUDText";
        this.playerDMGText = tempPlayerHUDText.GetComponentInChildren<HUDText>();
        UIFollowTarget uifollowTarget = tempPlayerHUDText.AddComponent<UIFollowTarget>();
        uifollowTarget.target = base.transform.FindChild("HUDTarget").transform;
    }

    /// <summary>
    /// Sets hpMax from NewStageGM._psiBattleInitHpMax and fills hp to it, so a battle begins at
    /// full health. The SetHP call refreshes the display.
    /// </summary>
    public void PlayerStart()
    {
        this.hpMax = (int)NewStageGM._psiBattleInitHpMax;
        this.hp = this.hpMax;
        this.speed = this.initSpeed;
        this.SetHP(this.hp, this.hpMax);
    }

    protected override void Start()
    {
        // Cached for EffectExcute. Start does not call base.Start.
        this.effectManager = UnityEngine.Object.FindObjectOfType<EffectManager_old>();
    }

    /// <summary>
    /// While an attack, hit or death state plays, horizontal speed is held at zero and the steps
    /// below are skipped.
    /// </summary>
    protected override void FixedUpdateCharacter()
    {
        AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        int fullPathHash = currentAnimatorStateInfo.fullPathHash;
        if (fullPathHash == NewPlayerBattleController.ANISTS_N_ATK || fullPathHash == NewPlayerBattleController.ANISTS_S1_ATK || fullPathHash == NewPlayerBattleController.ANISTS_S2_ATK || fullPathHash == NewPlayerBattleController.ANISTS_S3_ATK || fullPathHash == NewPlayerBattleController.ANISTS_S4_ATK || fullPathHash == NewPlayerBattleController.ANISTS_Hit01 || fullPathHash == NewPlayerBattleController.ANISTS_Hit02 || fullPathHash == NewPlayerBattleController.ANISTS_Dead)
        {
            this.speedVx = 0f;
            return;
        }
        // Flips the sprite by the sign of dir while keeping the base X scale magnitude.
        base.transform.localScale = new Vector3(this.basScaleX * this.dir, base.transform.localScale.y, base.transform.localScale.z);
        if (this.breakEnabled)
        {
            this.speedVx *= groundFriction;
        }
        // On the first step airborne after a jump, unless standing on a moving object, braking is
        // switched off. The 0.9 damping is applied once, so the remaining speed carries through
        // the air.
        if (this.jumped && !this.grounded && this.groundCheck_OnMoveObject == null && this.breakEnabled)
        {
            this.breakEnabled = false;
            this.speedVx *= 0.9f;
        }
    }

    public void EnebleAttackInput()
    {
        this.atkInputEnabled = true;
    }

    /// <summary>
    /// name is passed straight to Animator.Play, so it must be a state name that exists in the
    /// controller.
    /// </summary>
    public void SetNextAttack(string name)
    {
        if (this.atkInputNow)
        {
            this.atkInputNow = false;
            this.animator.Play(name);
        }
    }

    /// <summary>
    /// Slows global time to one fifth. PlayerDeadEnd restores it, so the two calls must be paired
    /// or the game stays slowed.
    /// </summary>
    public void PlayerDeadStart()
    {
        this.newStageGM.TouchPanelOnOff(true);
        UnityEngine.Time.timeScale = 0.2f;
    }

    public void PlayerDeadEnd()
    {
        this.newStageGM.TouchPanelOnOff(false);
        UnityEngine.Time.timeScale = 1f;
    }

    /// <summary>
    /// Nothing happens while activeSts is false. Input n is signed: its sign sets dir and its size
    /// sets speed.
    /// </summary>
    public override void ActionMove(float n)
    {
        if (!this.activeSts)
        {
            return;
        }
        float preDir = this.dir;
        this.breakEnabled = false;
        // Abs makes the value non-negative, so the clamp limits it to 0..1. For example n = -0.5
        // with initSpeed 12 gives speedVx = 12 * 0.5 * -1 = -6.
        float clampN = Mathf.Clamp(Mathf.Abs(n), -1f, 1f);
        if (this.grounded)
        {
            // MoveSpeed is only fed while grounded, so the animator keeps its last value during a
            // jump.
            this.animator.SetFloat("MoveSpeed", clampN);
        }
        if (n != 0f)
        {
            this.dir = Mathf.Sign(n);
            this.speedVx = this.initSpeed * clampN * this.dir;
        }
        else
        {
            // With no input, braking lets FixedUpdateCharacter slow the character instead of
            // stopping it in one step.
            this.breakEnabled = true;
            this.animator.SetTrigger("Idle");
        }
        // A direction change turns braking back on even while input is held, so the new velocity
        // is damped from the next physics step.
        if (preDir != this.dir)
        {
            this.breakEnabled = true;
        }
    }

    /// <summary>
    /// A jump starts only from Idle or Run and only while grounded. It replaces the whole
    /// Rigidbody2D velocity with (0, 35), so any horizontal body velocity is dropped at that
    /// moment.
    /// </summary>
    public void ActionJump()
    {
        AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        int fullPathHash = currentAnimatorStateInfo.fullPathHash;
        if (fullPathHash == NewPlayerBattleController.ANISTS_Idle || fullPathHash == NewPlayerBattleController.ANISTS_Run)
        {
            if (this.grounded)
            {
                this.jumped = true;
                this.animator.SetTrigger("Jump");
                base.GetComponent<Rigidbody2D>().velocity = Vector2.up * 35f;
            }
        }
    }

    /// <summary>
    /// Clearing jumped stops FixedUpdateCharacter's airborne check from applying again.
    /// </summary>
    public void ActionJumpAfter()
    {
        this.jumped = false;
    }

    /// <summary>
    /// From Idle or Run this starts the normal attack. In any other state it only buffers the
    /// press, and only if EnebleAttackInput opened the window first.
    /// </summary>
    public void ActionAttack()
    {
        AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        if (currentAnimatorStateInfo.fullPathHash == NewPlayerBattleController.ANISTS_Idle || currentAnimatorStateInfo.fullPathHash == NewPlayerBattleController.ANISTS_Run)
        {
            this.animator.SetTrigger("N_ATK");
        }
        else if (this.atkInputEnabled)
        {
            this.atkInputEnabled = false;
            this.atkInputNow = true;
        }
    }

    /// <summary>
    /// The four skill triggers are set whatever the current state, so the animator transitions
    /// alone decide whether they take effect.
    /// </summary>
    public void ActionSkillAttack01()
    {
        this.animator.SetTrigger("S1_ATK");
    }

    public void ActionSkillAttack02()
    {
        this.animator.SetTrigger("S2_ATK");
    }

    public void ActionSkillAttack03()
    {
        this.animator.SetTrigger("S3_ATK");
    }

    public void ActionSkillAttack04()
    {
        this.animator.SetTrigger("S4_ATK");
    }

    /// <summary>
    /// Spawns the first entry of itemObjectList as a child 2.5 units above the player, then heals.
    /// The spawn and the display refresh happen even when no pet slot qualifies.
    /// </summary>
    public void PetFuncHPReturn()
    {
        if (!this.activeSts)
        {
            return;
        }
        GameObject item_heart = UnityEngine.Object.Instantiate<GameObject>(this.itemObjectList[0]);
        item_heart.transform.parent = base.transform;
        item_heart.transform.position = base.transform.position + new Vector3(0f, 2.5f, 0f);
        ObscuredInt _heal_value = 0;
        ObscuredInt[] _heal_value_count = new ObscuredInt[] {
			0,
			0,
			0
		};
        // Each of the three pet slots counts when its function id is in 21..24. _heal_value_count
        // records which slots do, so only their values are used.
        if (newStageGM.battle_pet_func_id >= 21 && newStageGM.battle_pet_func_id <= 24)
        {
            _heal_value += 1;
            _heal_value_count[0] = 1;
        }
        if (newStageGM.battle_pet_func_id2 >= 21 && newStageGM.battle_pet_func_id2 <= 24)
        {
            _heal_value += 1;
            _heal_value_count[1] = 1;
        }
        if (newStageGM.battle_pet_func_id3 >= 21 && newStageGM.battle_pet_func_id3 <= 24)
        {
            _heal_value += 1;
            _heal_value_count[2] = 1;
        }
        ObscuredInt _after_heal_value = 0;
        // Each qualifying slot adds hpMax times its value percent, truncated. For example hpMax
        // 500 with slot values "10" and "5" heals 50 + 25 = 75. Slot values are parsed from
        // strings by Convert.ToSingle, which throws on text that is not a number.
        if (_heal_value > 0)
        {
            if (_heal_value_count[0].Equals(1))
            {
                _after_heal_value += (int)(this.hpMax * (Convert.ToSingle((string)newStageGM.battle_pet_func_value) / 100f));
            }
            if (_heal_value_count[1].Equals(1))
            {
                _after_heal_value += (int)(this.hpMax * (Convert.ToSingle((string)newStageGM.battle_pet_func_value2) / 100f));
            }
            if (_heal_value_count[2].Equals(1))
            {
                _after_heal_value += (int)(this.hpMax * (Convert.ToSingle((string)newStageGM.battle_pet_func_value3) / 100f));
            }
            this.playerDMGText.Add("체력회복 +" + _after_heal_value.ToString(), Color.green, 0f);
            // The result is kept within 0..hpMax, so healing at full health changes nothing.
            this.hp = Mathf.Clamp(this.hp + _after_heal_value, 0, this.hpMax);
        }
        this.newStageGM.BattleHPDisplay(this.hp, this.hpMax);
    }

    /// <summary>
    /// Index 0 plays effect 0 on this object through EffectManager_old. Any other index plays
    /// nothing, and the coroutine then waits one frame.
    /// </summary>
    private IEnumerator EffectExcute(int _index)
    {
        switch (_index)
        {
            case 0:
                this.effectManager.EffectSelect(_index, base.gameObject);
                break;
            case 1:
                break;
        }
        yield return 0;
        yield break;
    }

    /// <summary>
    /// Does nothing while activeSts is false. Super armour only plays its trigger; otherwise the
    /// hit animation plays, horizontal speed stops and gravity is restored. Damage is applied in
    /// both cases.
    /// </summary>
    public void ActionDamage(int damage)
    {
        if (!this.activeSts)
        {
            return;
        }
        if (this.superArmor)
        {
            this.animator.SetTrigger("SuperArmor");
        }
        else
        {
            this.animator.SetTrigger("Hit02");
            this.speedVx = 0f;
            base.GetComponent<Rigidbody2D>().gravityScale = this.gravityScale;
        }
        ObscuredInt _heal_value = 0;
        ObscuredInt[] _heal_value_count = new ObscuredInt[] {
			0,
			0,
			0
		};
        // Pet slots whose function id is in 17..20 reduce incoming damage, each by its own
        // percentage.
        if (newStageGM.battle_pet_func_id >= 17 && newStageGM.battle_pet_func_id <= 20)
        {
            _heal_value += 1;
            _heal_value_count[0] = 1;
        }
        if (newStageGM.battle_pet_func_id2 >= 17 && newStageGM.battle_pet_func_id2 <= 20)
        {
            _heal_value += 1;
            _heal_value_count[1] = 1;
        }
        if (newStageGM.battle_pet_func_id3 >= 17 && newStageGM.battle_pet_func_id3 <= 20)
        {
            _heal_value += 1;
            _heal_value_count[2] = 1;
        }
        // Each reduction is taken from the damage already reduced, so they compound. For example
        // 100 damage with slot values 10 and 20 becomes 100 - 10 = 90, then 90 - 18 = 72.
        if (_heal_value > 0)
        {
            if (_heal_value_count[0].Equals(1))
            {
                damage -= (int)(Convert.ToSingle(damage) * (Convert.ToSingle((string)newStageGM.battle_pet_func_value) / 100f));
            }
            if (_heal_value_count[1].Equals(1))
            {
                damage -= (int)(Convert.ToSingle(damage) * (Convert.ToSingle((string)newStageGM.battle_pet_func_value2) / 100f));
            }
            if (_heal_value_count[2].Equals(1))
            {
                damage -= (int)(Convert.ToSingle(damage) * (Convert.ToSingle((string)newStageGM.battle_pet_func_value3) / 100f));
            }
        }
        // Reductions of 100 percent or more still leave at least 1 damage.
        if (damage <= 0)
        {
            damage = 1;
        }
        // Range(1, 101) returns 1..100. With _psiCriticalValue 0, rolls of 90 or less are normal
        // and 91..100 critical, a 10 percent chance; a value of 10 lowers the limit to 81, giving
        // 20 percent.
        if (UnityEngine.Random.Range(1, 101) < 91 - NewStageGM._psiCriticalValue)
        {
            this._isCritical = false;
        }
        else
        {
            this._isCritical = true;
        }
        if (this._isCritical)
        {
            // The multiplier is drawn from 1.5..2.1 and applied after the minimum of 1, so 40
            // damage at 1.8 becomes 72, shown in red; normal hits are shown in yellow.
            this._criticalNum = UnityEngine.Random.Range(1.5f, 2.1f);
            damage = (int)(this._criticalNum * damage);
            this.playerDMGText.Add((-1 * damage).ToString(), Color.red, 0f);
        }
        else
        {
            this.playerDMGText.Add((-1 * damage).ToString(), Color.yellow, 0f);
        }
        // SetHP returning true is treated as a fatal hit. The device vibrates only when the saved
        // vibration setting is 1.
        if (this.SetHP(this.hp - damage, this.hpMax))
        {
            if (NewSaveData._psiVibration == 1)
            {
                Handheld.Vibrate();
            }
            this.Dead(true);
        }
        // The combo counter is advanced on every processed hit, including the fatal one.
        this.newStageGM.AddCombo();
    }

    /// <summary>
    /// Returns early when the character is already inactive and in the Dead state, so repeated
    /// fatal hits do not repeat the game-over steps.
    /// </summary>
    public override void Dead(bool gameOver)
    {
        AnimatorStateInfo currentAnimatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(0);
        if (!this.activeSts && currentAnimatorStateInfo.fullPathHash == NewPlayerBattleController.ANISTS_Dead)
        {
            return;
        }
        this.newStageGM.GameOverPetWeaponProcess();
        base.Dead(gameOver);
        this.SetHP(0, this.hpMax);
        // Invoke counts scaled time, so while PlayerDeadStart has timeScale at 0.2, these 2
        // seconds take 10 real seconds.
        base.Invoke("GameOver", 2f);
    }

    /// <summary>
    /// Reports the end of the battle to NewStageGM through PlayerWin.
    /// </summary>
    public void GameOver()
    {
        this.newStageGM.PlayerWin();
    }

    /// <summary>
    /// Caps hp at the maximum and updates the battle display before the base class stores the value
    /// and decides the return value.
    /// </summary>
    public override bool SetHP(int _hp, int _hpMax)
    {
        if (_hp > _hpMax)
        {
            _hp = _hpMax;
        }
        this.newStageGM.BattleHPDisplay(_hp, _hpMax);
        return base.SetHP(_hp, _hpMax);
    }


    /// <summary>
    /// The three ActionSound methods map the same indices 0..8 to jump, normal attack, skills 1 to
    /// 4, dead, hit and footstep clips for their character type. Other indices play nothing.
    /// </summary>
    public void ArcherActionSound(int _actionIndex)
    {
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

    /// <summary>
    /// The three AttackSound methods play the numbered attack clip that matches the index. An index
    /// with no case plays nothing.
    /// </summary>
    public void ArcherAttackSound(int _attackIndex)
    {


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
