/*
 * Runs a melee enemy that either charges the player or waits. FixedUpdateAI rolls against
 * aiIfRUNTOPLAYER in ACTIONSELECT. In RUNTOPLAYER it calls ActionMoveToNear with radius 3 and
 * fires Attack_A when that returns false. Attack_A puts the AI into WAIT with 2. SetCombatAIState
 * then sets a duration per state.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewEnemyMain_E32 : NewEnemyMain {
    /// <summary>
    /// The only weight read by the roll: at 80, a roll of 79 charges and 80 waits.
    /// </summary>
    public int aiIfRUNTOPLAYER = 80;

    /// <summary>
    /// These three are never read in this class.
    /// </summary>
    public int aiIfJUMPTOPLAYER;
    public int aiIfESCAPE;
    public int aiIfRETURNtODOGPILE;
    public int damageAttack_A = 150;
    /// <summary>
    /// 敌人AI更新
    /// </summary>
    public override void FixedUpdateAI()
    {
        switch (aiState)
        {
            // 选择行动
            case NewENEMYAISTS.ACTIONSELECT:

                int aiRandom = SelectRandomAIState();

                if (aiRandom < aiIfRUNTOPLAYER)
                {
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 2);
                }
                else
                {
                    // Random.Range(0f, 1f) includes both ends, so the value passed is 1 to 2.
                    SetAIState(NewENEMYAISTS.WAIT, 1 + Random.Range(0f, 1f));            // 等待
                }

                // Issued after either branch.
                enemyCtrl.ActionMove(0);
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                enemyCtrl.ActionLookup(player, 0.1f);
                break;
            // 移动到玩家位置
            case NewENEMYAISTS.RUNTOPLAYER:
                if (!enemyCtrl.ActionMoveToNear(player, 3f))
                {
                    // If ActionMoveToNear returns true, no attack fires and the enemy stays in
                    // RUNTOPLAYER.
                    Attack_A();
                }
                break;        
        }
    }

    /// <summary>
    /// 发起攻击A
    /// </summary>
    private void Attack_A()
    {
        enemyCtrl.ActionLookup(player, 0.1f);
        enemyCtrl.ActionMove(0);
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        // Passes 2, longer than the 1 used by several of the bosses.
        SetAIState(NewENEMYAISTS.WAIT, 2);
    }



    /// <summary>
    /// 设置AI的状态
    /// </summary>
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // Switches on aiState after the base call. States without a case keep their previous
        // length.
        switch (aiState)
        {
            // 选择行动
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                // The float overload, because of 0f, gives a length between 1 and 2.
                aiActionTimeLength = 1 + Random.Range(0f, 1);
                break;
            // 跑向玩家
            case NewENEMYAISTS.RUNTOPLAYER:
                aiActionTimeLength = 3.0f;
                break;
            // 跳向玩家
            case NewENEMYAISTS.JUMPTOPLAYER:
                aiActionTimeLength = 1;
                break;
            // 逃离
            case NewENEMYAISTS.ESCAPE:
                aiActionTimeLength = Random.Range(2.0f, 5.0f);
                break;
            // 返回狗堆
            case NewENEMYAISTS.RETURNTODOGPILE:
                aiActionTimeLength = 3.0f;
                break;
        }
    }
}
