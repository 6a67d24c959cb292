/*
 * Drives a regular enemy that keeps its distance from the player while choosing among attacking on
 * sight, chasing, escaping, heading for dogPile and waiting. Each FixedUpdateAI tick first calls
 * ActionMoveToFar against aiPlayerEscapeDistance and then runs the current state. ACTIONSELECT
 * stacks the weight fields into cumulative thresholds. The acting states all end in Attack_A,
 * which sets a knockback vector and forces WAIT with 3. SetCombatAIState gives each state a
 * duration after the base call.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewEnemyMain_C : NewEnemyMain
{
    /// <summary>
    /// Passed to ActionAttack on every Attack_A.
    /// </summary>
    public int damageAttack_A = 100;            // 攻击A_对人体造成的伤害

    // 如果是下一个选中状态AI，以下各Int值中，每个值对应每个状态机的概率
    public int aiIfATTACKONSIGHT = 40;
    public int aiIfRUNTOPLAYER = 10;
    public int aiIfESCAPE = 10;
    public int aiIfRETURNtODOGPILE = 10;
    /// <summary>
    /// Passed to ActionMoveToFar at the top of every tick, whatever the current state.
    /// </summary>
    public float aiPlayerEscapeDistance = 3;        // 敌人逃离玩家s最小距离

    /// <summary>
    /// 敌人AI更新
    /// </summary>
    public override void FixedUpdateAI()
    {
        // 如果玩家过于接近自己就逃离
        enemyCtrl.ActionMoveToFar(player, aiPlayerEscapeDistance);
        switch (aiState)
        {
            // 选择行动
            case NewENEMYAISTS.ACTIONSELECT:

                // A later branch only compares against the running sum, so changing one weight
                // shifts the range of every branch after it.
                int aiRandom = SelectRandomAIState();
                // The weights stack. With 40/10/10/10, rolls below 40 attack on sight, 40–49
                // chase, 50–59 escape, 60–69 try dogPile, and 70 or above wait.
                if (aiRandom < aiIfATTACKONSIGHT)
                {
                    SetAIState(NewENEMYAISTS.ATTACKONSIGHT, 4);           // 发现玩家后发起攻击
                }
                else if (aiRandom < aiIfATTACKONSIGHT + aiIfRUNTOPLAYER)
                {
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 3);
                }
                else if (aiRandom < aiIfATTACKONSIGHT + aiIfRUNTOPLAYER + aiIfESCAPE)
                {
                    SetAIState(NewENEMYAISTS.ESCAPE, Random.Range(2.0f, 5.0f));
                }
                else if (aiRandom < aiIfATTACKONSIGHT + aiIfRUNTOPLAYER + aiIfESCAPE + aiIfRETURNtODOGPILE)
                {
                    // When dogPile is null, no state is set here, so aiState stays ACTIONSELECT
                    // and the next tick rolls again.
                    if (dogPile != null)
                    {
                        SetAIState(NewENEMYAISTS.RETURNTODOGPILE, 3.0f);
                    }
                }
                else
                {
                    // Waits start at 0.1 here, so the value passed is 0.1 to 1.1.
                    SetAIState(NewENEMYAISTS.WAIT, 0.1f + Random.Range(0f, 1f));            // 等待
                }
                // Runs after every branch, including the case where dogPile is null.
                enemyCtrl.ActionMove(0);

                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                // 一边等待看着对方
                enemyCtrl.ActionLookup(player, 0.1f);
                // 一边等待不移动
                enemyCtrl.ActionMove(0);
                // Unlike the bosses, this WAIT state also calls ActionMove(0) on every tick.
                break;
            // 发现玩家后发起攻击
            case NewENEMYAISTS.ATTACKONSIGHT:
                // Fires on the first ATTACKONSIGHT tick with no distance check. Attack_A then sets
                // WAIT, so it does not repeat on the next tick.
                Attack_A();
                break;
            // 移动到玩家位置
            case NewENEMYAISTS.RUNTOPLAYER:
                // 趋近到玩家身边10米
                if (!enemyCtrl.ActionMoveToNear(player, 10))
                {
                    // Fires when ActionMoveToNear with radius 10 returns false. Otherwise the
                    // chase continues.
                    Attack_A();
                }
                break;
            // 逃离
            case NewENEMYAISTS.ESCAPE:
                if (!enemyCtrl.ActionMoveToFar(player, 3))
                {
                    // Attacks when ActionMoveToFar with 3 returns false. That is a fixed 3,
                    // separate from aiPlayerEscapeDistance.
                    Attack_A();
                }
                break;
            // 返回狗堆
            case NewENEMYAISTS.RETURNTODOGPILE:
                // 趋近到狗堆身边2米
                if (!enemyCtrl.ActionMoveToNear(dogPile, 2.0f))
                {
                    // 如果距离玩家小于2米就发起攻击
                    if (GetDistanePlayer() < 2)
                    {
                        // GetDistanePlayer is compared with 2: a reading of 1.5 attacks, while 2
                        // or more returns the AI to ACTIONSELECT with 1.
                        Attack_A();
                    }
                    else
                    {
                        SetAIState(NewENEMYAISTS.ACTIONSELECT, 1);
                    }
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
        // Assigned after ActionAttack has been called, as the fixed vector (500, 2000).
        enemyCtrl.attackNockBackVector = new Vector2(500, 2000);
        // The 3 passed here is longer than the roll-based waits above.
        SetAIState(NewENEMYAISTS.WAIT, 3);
    }


    /// <summary>
    /// 设置AI的状态
    /// </summary>
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // Reads aiState as the base call left it. ATTACKONSIGHT and JUMPTOPLAYER have no case, so
        // their previous aiActionTimeLength stays.
        switch (aiState)
        {
            // 选择行动
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                // 0f selects the float overload, giving a length from 1 to 2.
                aiActionTimeLength = 1 + Random.Range(0f, 1);
                break;
            // 跑向玩家
            case NewENEMYAISTS.RUNTOPLAYER:
                aiActionTimeLength = 3.0f;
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
