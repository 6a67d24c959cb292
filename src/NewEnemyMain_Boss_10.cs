/*
 * Drives a boss that waits or rushes the player and, when close enough, picks one of three attacks
 * at random. Start finds the NewStageGM on the GameController-tagged object and opens the boss HP
 * display. Update refreshes that display each frame and raises the static _isBossDead flag once HP
 * is zero or less. FixedUpdateAI runs the aiState machine, and every attack stops the boss, fires
 * a named attack through enemyCtrl and sets WAIT.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

// ボス敵本体制御クラス
public class NewEnemyMain_Boss_10 : NewEnemyMain
{
    private NewStageGM newStageGM;  // ステージ画面制御クラスインスタンス格納変数

    /// <summary>
    /// A SelectRandomAIState roll below this value, 40 by default, chooses RUNTOPLAYER, and any
    /// other roll chooses WAIT.
    /// </summary>
    public int aiIfRUNTOPLAYER_Attack1 = 40;
    public int aiIfRUNTOPLAYER_Attack2 = 20;
    public int aiIfRUNTOPLAYER_Attack3 = 20;

    public int damageAttack_A = 200; // プレイヤーに与えるダメージ。

    /**
     * 開始処理。
     */
    public override void Start()
    {
        base.Start();

        // This requires a GameController-tagged object with a NewStageGM, or the call throws.
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();

        newStageGM.BossAreaHPDisplay();
    }

    /**
     * 毎フレーム、ボスのHP表示を更新。HPが無くなったらボス撃破とする。
     */
    public override void Update()
    {
        base.Update();

        // HP at or below zero is shown as 0, and the static flag is set on every such frame.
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
                int rnd = SelectRandomAIState();
                // Example: a roll of 10 gives a 2.0 RUNTOPLAYER, and a roll of 50 gives a WAIT of
                // 1 to 2 seconds.
                if (rnd < aiIfRUNTOPLAYER_Attack1)
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 2.0f);
                else
                    SetAIState(NewENEMYAISTS.WAIT, 1.0f + UnityEngine.Random.Range(0.0f, 1.0f));
                enemyCtrl.ActionMove(0.0f);
                break;

            case NewENEMYAISTS.WAIT:
                enemyCtrl.ActionLookup(player);
                break;

            case NewENEMYAISTS.RUNTOPLAYER:
                {
                    // An attack happens only when ActionMoveToNear reports false for the 5.0
                    // range. The integer Random.Range excludes its upper bound, so it returns 1, 2
                    // or 3, and each attack is picked about one time in three.
                    if (!enemyCtrl.ActionMoveToNear(player, 5.0f))
                        switch (UnityEngine.Random.Range(1, 4))
                        {
                            case 1: Attack_A(); break;
                            case 2: Attack_B(); break;
                            case 3: Attack_C(); break;
                        }
                } break;
        }
    }

    /*
     * 銃攻撃
     */
    private void Attack_A()
    {
        enemyCtrl.ActionLookup(player);
        enemyCtrl.ActionMove(0.0f);
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        // A shorter 1.5 WAIT follows this attack than the 2.0 after Attack_C.
        SetAIState(NewENEMYAISTS.WAIT, 1.5f);
    }

    /*
     * アーム攻撃
     */
    private void Attack_B()
    {
        enemyCtrl.ActionLookup(player);
        enemyCtrl.ActionMove(0.0f);
        // This attack deals the same damageAttack_A value as Attack_A.
        enemyCtrl.ActionAttack("Attack_B", damageAttack_A);
        SetAIState(NewENEMYAISTS.WAIT, 1.5f);
    }

    // 沢山の弾丸のパターン
    private void Attack_C()
    {
        enemyCtrl.ActionLookup(player);
        enemyCtrl.ActionMove(0.0f);
        // Attack_C passes 0 as damage.
        enemyCtrl.ActionAttack("Attack_C", 0);
        SetAIState(NewENEMYAISTS.WAIT, 2.0f);
    }

    /**
    * ＡＩ状態を変更した際に呼び出されるメソッド。
    */
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // The switch reads aiState after the base call. RUNTOPLAYER gets 1.0 here, while
        // FixedUpdateAI passes 2.0 to SetAIState.
        switch (aiState)
        {
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            case NewENEMYAISTS.WAIT:
                aiActionTimeLength = 1.0f + UnityEngine.Random.Range(0.0f, 1.0f);
                break;
            case NewENEMYAISTS.RUNTOPLAYER:
                aiActionTimeLength = 1.0f;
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
