/*
 * Runs one boss that shows its health on the stage HP bar and either closes in to attack or waits.
 * Start caches the stage controller and opens the boss HP display. Update then sends the current
 * and maximum HP to that display every frame, and sets the shared NewStageGM._isBossDead flag once
 * HP reaches zero or lower. FixedUpdateAI is a small state machine: ACTIONSELECT rolls into
 * RUNTOPLAYER or WAIT, and RUNTOPLAYER fires Attack_B or Attack_A depending on which radius check
 * returns false first. Each attack puts the AI back into WAIT.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewEnemyMain_Boss_12 : NewEnemyMain {
    /// <summary>
    /// Cached in Start and used on every Update, so Start must have found the controller before
    /// Update runs.
    /// </summary>
    NewStageGM newStageGM;

    public int aiIfRUNTOPLAYER_Attack1 = 40;
    public int aiIfRUNTOPLAYER_Attack2 = 20;
    public int aiIfRUNTOPLAYER_Attack3 = 20;
    public int damageAttack_A = 200;
	// Use this for initialization
	public override void Start () {
        base.Start();
        // Needs a scene object tagged GameController that carries NewStageGM. Without one,
        // FindGameObjectWithTag returns null and this line throws before BossAreaHPDisplay is
        // called.
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        newStageGM.BossAreaHPDisplay();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        // HP of zero or below is shown as 0, not as the raw value. The dead flag is set again on
        // every frame while HP stays there, and nothing in this class clears it.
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
                // With the default threshold of 40, a roll of 39 chooses RUNTOPLAYER and a roll of
                // 40 falls through to WAIT.
                if (aiRandom < aiIfRUNTOPLAYER_Attack1)
                {
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 2);           // 跑向玩家
                }
                else
                {
                    // Random.Range(0f, 1f) includes both ends, so the time passed is between 1 and
                    // 2.
                    SetAIState(NewENEMYAISTS.WAIT, 1 + Random.Range(0f, 1f));            // 等待
                }

                // Issued whichever state was just chosen.
                enemyCtrl.ActionMove(0);
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                enemyCtrl.ActionLookup(player, 0.1f);
                break;
            // 移动到玩家位置
            case NewENEMYAISTS.RUNTOPLAYER:
                // 趋近到玩家身边4米
                if (!enemyCtrl.ActionMoveToNear(player, 4))
                {
                    // The 4 radius is tested before 7, so when the first call returns false
                    // Attack_B fires and the 7 check is skipped. If both calls return true, no
                    // attack happens this tick and the state stays RUNTOPLAYER.
                    Attack_B();
                }
                  else if (!enemyCtrl.ActionMoveToNear(player, 7f))
                {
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
        // Attack_A and Attack_B differ only in the attack name string. Both pass damageAttack_A
        // and both end in WAIT with 1.
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        SetAIState(NewENEMYAISTS.WAIT, 1);
    }
    private void Attack_B()
    {
        enemyCtrl.ActionLookup(player, 0.1f);
        enemyCtrl.ActionMove(0);
        enemyCtrl.ActionAttack("Attack_B", damageAttack_A);
        SetAIState(NewENEMYAISTS.WAIT, 1);
    }

    /// <summary>
    /// 设置AI的状态
    /// </summary>
    public override void SetCombatAIState(NewENEMYAISTS sts)
    {
        base.SetCombatAIState(sts);
        // Switches on aiState as the base call left it, not on sts. States with no case keep their
        // previous aiActionTimeLength.
        switch (aiState)
        {
            // 选择行动
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            // 等待
            case NewENEMYAISTS.WAIT:
                // One argument is a float, so the float overload is used: the result lies between
                // 1 and 2 and is not rounded to an integer.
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
