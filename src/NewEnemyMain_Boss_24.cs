/*
 * Controls a boss that reports its health to the stage HP display and attacks at two ranges. Start
 * finds the stage controller and opens the boss HP display, and Update refreshes it each frame,
 * setting NewStageGM._isBossDead once HP is zero or lower. FixedUpdateAI rolls against
 * aiIfRUNTOPLAYER_Attack1 to choose RUNTOPLAYER or WAIT. RUNTOPLAYER fires Attack_C when the 5
 * radius call returns false. Otherwise it picks Attack_A or Attack_B at random when the 8 radius
 * call returns false. Every attack returns the AI to WAIT with 1.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewEnemyMain_Boss_24 : NewEnemyMain {
    /// <summary>
    /// Assigned once in Start; Update uses it each frame.
    /// </summary>
    NewStageGM newStageGM;
   

    public int damageAttack_A = 200;

    /// <summary>
    /// Set to 80 here, so more rolls run at the player than with a threshold of 40. The two fields
    /// below are never initialised and stay 0.
    /// </summary>
    public int aiIfRUNTOPLAYER_Attack1 = 80;
    public int aiIfRUNTOPLAYER_Attack2;
    public int aiIfRUNTOPLAYER_Attack3;
    // Use this for initialization
    public override void Start () {
        base.Start();
        // Throws if no object carries the GameController tag, because FindGameObjectWithTag then
        // returns null.
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        newStageGM.BossAreaHPDisplay();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        // When HP is zero or below, the bar receives 0 and the dead flag is set again on every
        // frame.
        if (enemyCtrl.hp > 0)
        {
            newStageGM.EnemyBossHPDisplay((float)enemyCtrl.hp, (float)enemyCtrl.hpMax);
        }
        else
        {
            newStageGM.EnemyBossHPDisplay(0, (float)enemyCtrl.hpMax);
            NewStageGM._isBossDead = true;
        }
        
    }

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
                // With the default of 80, a roll of 79 chooses RUNTOPLAYER and 80 chooses WAIT.
                if (aiRandom < aiIfRUNTOPLAYER_Attack1)
                {
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 2);           // 跑向玩家
                }
                else
                {
                    // Random.Range(0f, 1f) is inclusive, so the time passed is between 1 and 2.
                    SetAIState(NewENEMYAISTS.WAIT, 1 + Random.Range(0f, 1f));            // 等待
                }

                enemyCtrl.ActionMove(0);
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                enemyCtrl.ActionLookup(player, 0.1f);
                break;
            // 移动到玩家位置
            case NewENEMYAISTS.RUNTOPLAYER:
                // 趋近到玩家身边5米
                if (!enemyCtrl.ActionMoveToNear(player, 5))
                {
                    // The 5 call comes first, so its false result always leads to Attack_C, and
                    // the 8 check is not made.
                    Attack_C();
                }
                else if (!enemyCtrl.ActionMoveToNear(player, 8f))
                {
                    // The integer Random.Range excludes its maximum, so this returns only 1 or 2,
                    // and A and B are equally likely.
                    switch (Random.Range(1, 3))
                    {
                        case 1:
                            Attack_A();
                            break;
                        case 2:
                            Attack_B();
                            break;
                    }
                   
                }
                // If both ActionMoveToNear calls return true, nothing fires and the state stays
                // RUNTOPLAYER.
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
        SetAIState(NewENEMYAISTS.WAIT, 1);
    }
    private void Attack_B()
    {
        enemyCtrl.ActionLookup(player, 0.1f);
        enemyCtrl.ActionMove(0);
        // Uses the same damageAttack_A value as Attack_A.
        enemyCtrl.ActionAttack("Attack_B", damageAttack_A);
        SetAIState(NewENEMYAISTS.WAIT, 1);
    }
    private void Attack_C()
    {
        enemyCtrl.ActionLookup(player, 0.1f);
        enemyCtrl.ActionMove(0);
        // Attack_C passes 0 as its damage value.
        enemyCtrl.ActionAttack("Attack_C", 0);
        SetAIState(NewENEMYAISTS.WAIT, 1);
    }

    /// <summary>
    /// 设置AI的状态
    /// </summary>
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // Switches on aiState after the base call, not on sts. States without a case keep their
        // old aiActionTimeLength.
        switch (aiState)
        {
            // 选择行动
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                // A float argument selects the float overload, so the length is between 1 and 2.
                aiActionTimeLength = 1 + Random.Range(0f, 1);
                break;
            // 跑向玩家
            case NewENEMYAISTS.RUNTOPLAYER:
                aiActionTimeLength = 1;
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
