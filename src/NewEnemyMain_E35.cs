/*
 * Drives one enemy's combat AI as a small state machine on the NewEnemyMain base. FixedUpdateAI
 * acts on the current aiState each time it is called, and SetCombatAIState sets aiActionTimeLength
 * for the state being entered. From ACTIONSELECT a random roll sends the enemy running at the
 * player or waiting, and a finished run ends in Attack_A, which puts it back into WAIT.
 */
using UnityEngine;

public class NewEnemyMain_E35 : NewEnemyMain {


    //敵特有　各AI（値）
	public int aiIfRUNTOPLAYER = 80;
	public int aiIfJUMPTOPLAYER;
	public int aiIfESCAPE;
	public int aiIfRETURNtODOGPILE;


	/// <summary>
	/// Damage handed to ActionAttack each time Attack_A fires.
	/// </summary>
	public int damageAttack_A = 150;


    public override void FixedUpdateAI()
    {
        switch(aiState)
        {
            case NewENEMYAISTS.ACTIONSELECT:
                int _actSelect = SelectRandomAIState();

				// Only the RUNTOPLAYER weight is tested: with the default 80, a roll of 79 runs
				// and 80 or more waits.
				if( _actSelect < aiIfRUNTOPLAYER )
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 2);
                else
                    SetAIState(NewENEMYAISTS.WAIT, 1 + Random.Range(0.0f, 1.0f));

                // Movement is stopped whichever state was picked.
                enemyCtrl.ActionMove(0);
                break;
			case NewENEMYAISTS.WAIT:
				enemyCtrl.ActionLookup(player, 0.1f);
				break;
			case NewENEMYAISTS.RUNTOPLAYER:
				// This enemy uses 5.0 as the ActionMoveToNear distance; a false result turns the
				// run into an attack.
				if (!enemyCtrl.ActionMoveToNear(player, 5.0f))
				{
					Attack_A();
				}
				break;
        }
    }




    //回避攻撃
	void Attack_A()
	{
        enemyCtrl.ActionLookup(player, 0.1f);
        enemyCtrl.ActionMove(0);
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        // Ending in WAIT means the next calls only turn toward the player, so the attack does not
        // repeat at once.
        SetAIState(NewENEMYAISTS.WAIT, 2);
    }



    public override void SetCombatAIState(NewENEMYAISTS sts)
	{
        // The switch reads aiState after the base call, not sts; WAIT gets 1 + Random.Range(0, 1),
        // so from 1 to 2.
        base.SetCombatAIState(sts);
        switch (aiState)
        {
            case NewENEMYAISTS.ACTIONSELECT:
                break;
            case NewENEMYAISTS.WAIT:
                aiActionTimeLength = 1 + Random.Range(0.0f, 1.0f);
                break;
            case NewENEMYAISTS.RUNTOPLAYER:
                aiActionTimeLength = 3;
                break;
            case NewENEMYAISTS.JUMPTOPLAYER:
                aiActionTimeLength = 1f;
                break;
            case NewENEMYAISTS.ESCAPE:
                aiActionTimeLength = Random.Range(2f, 5f);
                break;
            case NewENEMYAISTS.RETURNTODOGPILE:
                aiActionTimeLength = 3f;
                break;
        }
    }
}
