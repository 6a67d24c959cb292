/*
 * Drives a boss that waits or closes on the player and then attacks, with the choice of attack
 * based on distance. Start connects it to the NewStageGM on the GameController-tagged object and
 * opens the boss HP display. Update mirrors HP into that display each frame and flags the boss as
 * dead through the static _isBossDead once HP is gone. FixedUpdateAI steps the aiState machine,
 * and the two attacks both end by putting the boss into WAIT.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

// ボス敵本体制御クラス
public class NewEnemyMain_Boss_02 : NewEnemyMain
{
    private NewStageGM newStageGM;  // ステージ画面制御クラスインスタンス格納変数

    /// <summary>
    /// Rolls from SelectRandomAIState below this value, 40 by default, choose RUNTOPLAYER, and
    /// every higher roll chooses WAIT.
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

        // This fails with an exception unless an object tagged GameController carrying NewStageGM
        // is present.
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();

        newStageGM.BossAreaHPDisplay();
    }

    /**
     * 毎フレーム、ボスのHP表示を更新。HPが無くなったらボス撃破とする。
     */
    public override void Update()
    {
        base.Update();

        // A negative or zero HP is displayed as 0, and the shared static flag is raised on every
        // frame in that state.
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
                // Example: a roll of 39 starts a 2.0 RUNTOPLAYER, and a roll of 40 starts a WAIT
                // lasting 1 to 2 seconds.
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
                    // The 6.0 range is checked first, so Attack_A takes priority. The 10.0 range
                    // for Attack_C is tried only when the first call reports true, and up to two
                    // ActionMoveToNear calls can run in one tick.
                    if (!enemyCtrl.ActionMoveToNear(player, 6.0f))
                        Attack_A();
                    else if (!enemyCtrl.ActionMoveToNear(player, 10.0f))
                        Attack_C();
                } break;
        }
    }

    /*
     * アーム攻撃
     */
    private void Attack_A()
    {
        enemyCtrl.ActionLookup(player);
        enemyCtrl.ActionMove(0.0f);
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        SetAIState(NewENEMYAISTS.WAIT, 2.0f);
    }

    // 沢山の弾丸のパターン
    private void Attack_C()
    {
        enemyCtrl.ActionLookup(player);
        enemyCtrl.ActionMove(0.0f);
        // Attack_C passes 0 as damage and waits 3.0, whereas Attack_A waits 2.0.
        enemyCtrl.ActionAttack("Attack_C", 0);
        SetAIState(NewENEMYAISTS.WAIT, 3.0f);
    }

    /**
    * ＡＩ状態を変更した際に呼び出されるメソッド。
    */
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // The switch uses aiState as the base call left it. Here RUNTOPLAYER lasts 1.0, and WAIT
        // lasts a random 1 to 2 seconds.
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
