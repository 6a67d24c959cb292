/*
 * Drives a computer-controlled fighter on each physics tick. FixedUpdateAI checks the stage state,
 * and TargetSearchAndAction picks a target using horizontal distance and 2D raycasts.
 * PlayerActionProcess then either closes in or attacks. Attacks share the _isSkillAttackOk flags
 * with AttackSkillDelayTime, which re-enables each slot after its cooldown. Start must run first
 * to reset the flags and cache the tagged Player object.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerBattleMain_02_01 : NewPlayerBattleMain
{
	public Transform RayPoint_L;
	public Transform RayPoint_R;

	protected bool _isAttackOk;

	private GameObject RealPlayerObj;
	protected bool[] _isSkillAttackOk = new bool[5]{true,true,true,true,true};

	public override void Start()
	{
		base.Start();
		for(int i =0; i < _isSkillAttackOk.Length; i++)
		{
			_isSkillAttackOk[i] = true;
		}
		
		RealPlayerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	public override void FixedUpdateAI()
	{
		// Nothing happens until battle player info is ready; outside "battle" mode the fighter
		// keeps acting even when _isPlayerDead is set.
		if(newStageGM._isBattlePlayerInfoComplete)
		{
			if(newStageGM.isFirstStory >= 1)
			{
				if(GMNewItemSelect._pssModeName == "battle")
				{
					if(newStageGM._isPlayerDead)
					{
						playerCtrl.ActionMove(0.0f);
					}
					else
					{
						TargetSearchAndAction();
					}
				}
				else
				{
					TargetSearchAndAction();
				}
			}
			else
			{
				playerCtrl.ActionMove(0.0f);
			}
		}
	}

	void TargetSearchAndAction()
	{

		// When the fighter is within 0.5 units of the real player on x, it backs away instead of
		// searching.
		if(GetDistanePlayerX(RealPlayerObj.transform.position) < 0.5f)
		{
			PlayerActionProcess2(RealPlayerObj);
		}
		else
		{
			// The forward ray follows playerCtrl.dir. The second ray is cast only when this one
			// hits something other than PlayerBody, so a miss here means no action this tick.
			RaycastHit2D rayHit = Physics2D.Raycast(RayPoint_R.position, Vector2.right);

			if(playerCtrl.dir < 0)
			{
				rayHit = Physics2D.Raycast(RayPoint_R.position, Vector2.left);
			}

			if(rayHit.collider != null)
			{
				if(rayHit.collider.tag == "PlayerBody")
				{
					PlayerActionProcess(rayHit);
				}
				else
				{
					RaycastHit2D rayHit2 = Physics2D.Raycast(RayPoint_L.position, Vector2.left);

					if(playerCtrl.dir < 0)
					{
						rayHit2 = Physics2D.Raycast(RayPoint_L.position, Vector2.right);
					}

					if(rayHit2.collider != null)
					{
						if(rayHit2.collider.tag == "PlayerBody")
						{
							PlayerActionProcess(rayHit2);
						}
					}
				}
			}
		}
	}

	private float GetDistanePlayerX(Vector3 _targetPos)
	{
		Vector3 v1 = transform.position;
		Vector3 v2 = _targetPos;
		// Zeroing y and z leaves only the x gap, so positions x=3 and x=-2 give 5.
		v1.y = 0;
		v1.z = 0;
		v2.y = 0;
		v2.z = 0;
		return Vector3.Distance(v1, v2);
	}

	private void PlayerActionProcess(RaycastHit2D TargetEnemy)
	{
		playerCtrl.ActionLookup(TargetEnemy.transform.gameObject, 0.1f);
		// At 10 units or less the fighter attacks; at 12 units it moves toward the target until it
		// is within 10.
		if(GetDistanePlayerX(TargetEnemy.transform.position) <= 10)
		{

			PlayerAttack();
		}
		else if(GetDistanePlayerX(TargetEnemy.transform.position) > 10)
		{
			playerCtrl.ActionMoveToNear(TargetEnemy.transform.gameObject, 10);
		}
	}

	private void PlayerActionProcess2(GameObject TargetEnemy)
	{
		playerCtrl.ActionMoveToFar(TargetEnemy.transform.gameObject, 1.0f);
	}

	void PlayerAttack()
	{
		playerCtrl.ActionMove(0);
		
		// The highest-numbered ready slot wins. Its flag drops before the coroutine starts, so the
		// next tick falls through to a lower slot.
		if(_isSkillAttackOk[4])
		{
			_isSkillAttackOk[4] = false;
			StartCoroutine(AttackSkillDelayTime(4, _atkS4Time));
			playerCtrl.ActionSkillAttack04();
		}
		else if(_isSkillAttackOk[3])
		{
			_isSkillAttackOk[3] = false;
			StartCoroutine(AttackSkillDelayTime(3, _atkS3Time));
			playerCtrl.ActionSkillAttack03();
		}
		else if(_isSkillAttackOk[2])
		{
			_isSkillAttackOk[2] = false;
			StartCoroutine(AttackSkillDelayTime(2, _atkS2Time));
			playerCtrl.ActionSkillAttack02();
		}
		else if(_isSkillAttackOk[1])
		{
			_isSkillAttackOk[1] = false;
			StartCoroutine(AttackSkillDelayTime(1, _atkS1Time));
			playerCtrl.ActionSkillAttack01();
		}
		else if(_isSkillAttackOk[0])
		{
			_isSkillAttackOk[0] = false;
			StartCoroutine(AttackSkillDelayTime(0, 1));
			playerCtrl.ActionAttack();
		}
	}

	IEnumerator AttackSkillDelayTime(int _kind, int _playTime)
	{
		// The int cooldown is converted to float seconds, and the flag returns to true only when
		// the wait ends.
		yield return new WaitForSeconds(_playTime);
		_isSkillAttackOk[_kind] = true;
	}
}
