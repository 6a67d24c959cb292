/*
 * Drives one boss enemy. Start links it to the NewStageGM on the GameController-tagged object and
 * opens the boss HP area. Update pushes the current HP to that display each frame and raises the
 * shared defeated flag once HP reaches zero. FixedUpdateAI runs a state machine on aiState:
 * ACTIONSELECT rolls a number and picks run, jump, escape, return-to-dogPile or wait, and the
 * other states then move through enemyCtrl or fall into Attack_A, which ends in WAIT.
 * SetCombatAIState gives each state its own aiActionTimeLength after the base call.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

// ボス敵本体制御クラス
public class NewEnemyMain_A_Boss : NewEnemyMain
{
    private NewStageGM newStageGM;  // ステージ画面制御クラスインスタンス格納変数

    /// <summary>
    /// The four aiIf weights form cumulative bands over the SelectRandomAIState roll. With the
    /// defaults, a roll below 20 runs, below 50 jumps, below 60 escapes, below 70 returns to
    /// dogPile, and anything higher waits.
    /// </summary>
    public int aiIfRUNTOPLAYER = 20;
    public int aiIfJUMPTOPLAYER = 30;
    public int aiIfESCAPE = 10;
    public int aiIfRETURNtODOGPILE = 10;

    public int damageAttack_A = 200; // プレイヤーに与えるダメージ。

    /**
     * 開始処理。
     */
    public override void Start()
    {
        base.Start();

        // A GameObject tagged GameController carrying NewStageGM must exist, because
        // FindGameObjectWithTag returns null otherwise and this line then throws.
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();

        newStageGM.BossAreaHPDisplay();
    }

    /**
     * 毎フレーム、ボスのHP表示を更新。HPが無くなったらボス撃破とする。
     */
    public override void Update()
    {
        base.Update();


        // HP at or below zero is shown as 0, so the display never goes negative. _isBossDead is
        // static, so it is one flag for the whole stage, and it is set again on every frame while
        // HP stays at or below zero.
        if (enemyCtrl.hp > 0)
        {
            newStageGM.EnemyBossHPDisplay(enemyCtrl.hp, enemyCtrl.hpMax);
        }
        else
        {
            newStageGM.EnemyBossHPDisplay(0, enemyCtrl.hpMax);
            NewStageGM._isBossDead = true;
        }
    }

    /**
     * AIの内容はこちらで。
     * プレイヤーからの距離や空中を利用するかどうか。
     * 挙動を選択するのがベスト。
     */
    public override void FixedUpdateAI()
    {
        switch (aiState)
        {
            case NewENEMYAISTS.ACTIONSELECT:
                // Example: a roll of 55 fails the checks against 20 and 50 but passes the one
                // against 60, so the boss enters ESCAPE for a random 2 to 5 seconds.
                int rnd = SelectRandomAIState();
                if (rnd < aiIfRUNTOPLAYER)
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 3.0f);
                else if (rnd < aiIfRUNTOPLAYER + aiIfJUMPTOPLAYER)
                    SetAIState(NewENEMYAISTS.JUMPTOPLAYER, 1.0f);
                else if (rnd < aiIfRUNTOPLAYER + aiIfJUMPTOPLAYER + aiIfESCAPE)
                    SetAIState(NewENEMYAISTS.ESCAPE, UnityEngine.Random.Range(2.0f, 5.0f));
                else if (rnd < aiIfRUNTOPLAYER + aiIfJUMPTOPLAYER + aiIfESCAPE + aiIfRETURNtODOGPILE)
                {
                    // Without a dogPile no state is set, so aiState stays ACTIONSELECT and the
                    // roll is repeated the next time this case runs.
                    if (dogPile != null)
                        SetAIState(NewENEMYAISTS.RETURNTODOGPILE, 3.0f);
                }
                else
                    SetAIState(NewENEMYAISTS.WAIT, 1.0f + UnityEngine.Random.Range(0.0f, 1.0f));
                // This runs after every choice, including the branch where nothing was chosen.
                enemyCtrl.ActionMove(0.0f);
                break;
            case NewENEMYAISTS.WAIT:
                enemyCtrl.ActionLookup(player);
                enemyCtrl.ActionMove(0.0f);
                break;
            case NewENEMYAISTS.RUNTOPLAYER:
                {
                    //プレイヤーとのY方向の距離が0より大きければジャンプ状態に遷移。
                    if (GetDistanePlayerY() > 0.0f)
                        SetAIState(NewENEMYAISTS.JUMPTOPLAYER, 1.0f);
                    // The state change above does not leave this case, so on the same tick the
                    // boss still moves toward the player. Attack_A fires only when
                    // ActionMoveToNear reports false for the 2.0 range.
                    if (!enemyCtrl.ActionMoveToNear(player, 2.0f))
                        Attack_A();
                } break;
            case NewENEMYAISTS.JUMPTOPLAYER:

                // The boss attacks only when it is within 3.0 and IsChangeDistanePlayer(0.5f)
                // holds. Otherwise it jumps, steers toward the player and enters FREEZ for 0.5, a
                // state that has no case here or in SetCombatAIState.
                if (GetDistanePlayer() < 3.0f && IsChangeDistanePlayer(0.5f))
                    Attack_A();
                else
                {
                    enemyCtrl.ActionJump();
                    enemyCtrl.ActionMoveToNear(player, 0.1f);
                    SetAIState(NewENEMYAISTS.FREEZ, 0.5f);
                }
                break;
            case NewENEMYAISTS.ESCAPE:
                // When ActionMoveToFar reports false for 7.0, the boss goes back to choosing an
                // action.
                if (!enemyCtrl.ActionMoveToFar(player, 7.0f))
                    SetAIState(NewENEMYAISTS.ACTIONSELECT, 1.0f);
                break;
            case NewENEMYAISTS.RETURNTODOGPILE:
                if (!enemyCtrl.ActionMoveToNear(dogPile, 2.0f))
                {
                    // Once the dogPile move reports false, a player within 2.0 is attacked and a
                    // player farther away sends the boss back to ACTIONSELECT.
                    if (GetDistanePlayer() < 2.0f)
                        Attack_A();
                    else
                        SetAIState(NewENEMYAISTS.ACTIONSELECT, 1.0f);
                }
                break;
        }
    }

    /*
     * ダッシュ攻撃
     */
    private void Attack_A()
    {
        enemyCtrl.ActionLookup(player);
        enemyCtrl.ActionMove(0.0f);
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        // Every attack path ends here, so each Attack_A is followed by a 2.0 WAIT.
        SetAIState(NewENEMYAISTS.WAIT, 2.0f);
    }

    /**
    * ＡＩ状態を変更した際に呼び出されるメソッド。
    */
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // The switch reads aiState rather than sts, so it sees whatever the base call left there.
        // ACTIONSELECT and states without a case, such as FREEZ, keep aiActionTimeLength
        // unchanged.
        switch (aiState)
        {
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            case NewENEMYAISTS.WAIT:
                // Float Random.Range includes both ends, so WAIT lasts from 1 to 2 seconds.
                aiActionTimeLength = 1.0f + UnityEngine.Random.Range(0.0f, 1.0f);
                break;
            case NewENEMYAISTS.RUNTOPLAYER:
                aiActionTimeLength = 3.0f;
                break;
            case NewENEMYAISTS.JUMPTOPLAYER:
                aiActionTimeLength = 1.0f;
                break;
            case NewENEMYAISTS.ESCAPE:
                aiActionTimeLength = UnityEngine.Random.Range(2.0f, 5.0f);
                break;
            case NewENEMYAISTS.RETURNTODOGPILE:
                aiActionTimeLength = 3.0f;
                break;
        }
    }
}
