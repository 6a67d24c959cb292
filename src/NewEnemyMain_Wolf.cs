/*
 * Runs the wolf's combat AI as a state machine on the NewEnemyMain base. ACTIONSELECT splits a
 * random roll across four weighted choices: run at the player, jump at the player, flee, or head
 * back to dogPile. Running, jumping and returning home can each end in the bite of Attack_A, which
 * always hands control to WAIT. SetCombatAIState then sets aiActionTimeLength for whichever state
 * was entered.
 */
using UnityEngine;

public class NewEnemyMain_Wolf : NewEnemyMain {


    //敵特有　各AI（値）
	public int aiIfRUNTOPLAYER = 40;
	public int aiIfJUMPTOPLAYER = 40;
	public int aiIfESCAPE = 10;
	/// <summary>
	/// The four weights sum to 100 by default, and ACTIONSELECT checks them as running totals in
	/// the order declared.
	/// </summary>
	public int aiIfRETURNtODOGPILE = 10;


	public int damageAttack_A = 100;


    public override void FixedUpdateAI()
    {
        switch(aiState)
        {
            case NewENEMYAISTS.ACTIONSELECT:
                int _actSelect = SelectRandomAIState();

                // With the defaults a roll under 40 runs, under 80 jumps, under 90 flees and under
                // 100 heads home; a roll of 85 is not below 80 but is below 90, so ESCAPE. A roll
                // at or above the full sum waits.
                if( _actSelect < aiIfRUNTOPLAYER )
                    SetAIState(NewENEMYAISTS.RUNTOPLAYER, 3);
                else if( _actSelect < aiIfRUNTOPLAYER + aiIfJUMPTOPLAYER )
                    SetAIState(NewENEMYAISTS.JUMPTOPLAYER, 1);
                else if( _actSelect < aiIfRUNTOPLAYER + aiIfJUMPTOPLAYER + aiIfESCAPE )
                    SetAIState(NewENEMYAISTS.ESCAPE, Random.Range( 2f, 5f));
                else if( _actSelect < aiIfRUNTOPLAYER + aiIfJUMPTOPLAYER + aiIfESCAPE + aiIfRETURNtODOGPILE )
                {
                    // With no dogPile no state is set, so aiState stays ACTIONSELECT and the next
                    // call rolls again.
                    if( dogPile != null)
                        SetAIState(NewENEMYAISTS.RETURNTODOGPILE, 3);
                }
                else
                    SetAIState(NewENEMYAISTS.WAIT, 1 + Random.Range(0.0f, 1.0f));

                enemyCtrl.ActionMove(0);
                break;
            case NewENEMYAISTS.WAIT:
                // Unlike the plain run-and-wait enemies, the wolf also stops moving on every WAIT
                // call while it faces the player.
                enemyCtrl.ActionLookup(player, 0.1f);
                enemyCtrl.ActionMove(0);
                break;
			case NewENEMYAISTS.RUNTOPLAYER://プレイヤーの元に走る
                if (!enemyCtrl.ActionMoveToNear(player, 4.0f))
                {
                    Attack_A();
				}
				break;
            case NewENEMYAISTS.JUMPTOPLAYER://プレイヤーの元にジャンプ
                // It bites only when within 4.0 and IsChangeDistanePlayer(0.5f) is true; otherwise
                // it jumps, steers toward the player and drops into FREEZ for 0.5.
                if( GetDistanePlayer() <= 4.0f && IsChangeDistanePlayer(0.5f))
                    Attack_A();
                else
                {
                    enemyCtrl.ActionJump();
                    enemyCtrl.ActionMoveToNear(player, 4.0f);
                    SetAIState(NewENEMYAISTS.FREEZ, 0.5f);
                }
				break;
            case NewENEMYAISTS.ESCAPE://プレイヤー逃げる
                // Once ActionMoveToFar, given 7.0, returns false, the escape stops and a fresh
                // action is rolled.
                if (!enemyCtrl.ActionMoveToFar(player, 7.0f))
                {
                    SetAIState(NewENEMYAISTS.ACTIONSELECT, 1);
                }
				break;
            case NewENEMYAISTS.RETURNTODOGPILE://巣に戻る
                // This is the same test as RUNTOPLAYER: a false result ends the trip. It
                // bites only if the player is under 2 away.
                if( !enemyCtrl.ActionMoveToNear(dogPile, 2.0f))
                {
                    if( GetDistanePlayer() < 2.0f )
                        Attack_A();
                    else
                        SetAIState(NewENEMYAISTS.ACTIONSELECT, 1);
                }
                break;
        }
    }


    //噛みつき攻撃
	void Attack_A()
	{
        enemyCtrl.ActionLookup(player, 0.1f);
        enemyCtrl.ActionMove(0);
        enemyCtrl.ActionAttack("Attack_A", damageAttack_A);
        // Because WAIT follows every bite, Attack_A cannot fire again on the very next call.
        SetAIState(NewENEMYAISTS.WAIT, 2);
    }



    public override void SetCombatAIState(NewENEMYAISTS sts)
	{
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
