/*
 * Runs a computer-controlled fighter each physics tick through FixedUpdateAI, which checks the
 * stage state and then calls TargetSearchAndAction to find a PlayerBody with 2D raycasts.
 * PlayerActionProcess approaches to 5 units or attacks. PlayerAttack and AttackSkillDelayTime
 * share the _isSkillAttackOk flags to enforce per-slot cooldowns, and Start resets those flags and
 * caches the Player-tagged object.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerBattleMain_03_01 : NewPlayerBattleMain
{
	public Transform RayPoint_L;
	public Transform RayPoint_R;

	protected bool _isAttackOk;

	private GameObject RealPlayerObj;
	/// <summary>
	/// Holds one ready flag per attack slot; index 4 is tried first and index 0, the basic attack,
	/// last.
	/// </summary>
	protected bool[] _isSkillAttackOk = new bool[5]{true,true,true,true,true};

	public override void Start()
	{
		base.Start();
		for(int i =0; i < _isSkillAttackOk.Length; i++)
		{
			_isSkillAttackOk[i] = true;
		}
		
		// If no object carries the Player tag, the null result throws here, and every later tick
		// depends on this reference.
		RealPlayerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	public override void FixedUpdateAI()
	{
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
				// Before the first story stage is reached, the fighter just stands still.
				playerCtrl.ActionMove(0.0f);
			}
		}
	}

	void TargetSearchAndAction()
	{

		if(GetDistanePlayerX(RealPlayerObj.transform.position) < 0.5f)
		{
			PlayerActionProcess2(RealPlayerObj);
		}
		else
		{
			// Only the first ray's hit decides whether the second, opposite-facing ray is cast at
			// all.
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
		v1.y = 0;
		v1.z = 0;
		v2.y = 0;
		v2.z = 0;
		return Vector3.Distance(v1, v2);
	}

	private void PlayerActionProcess(RaycastHit2D TargetEnemy)
	{
		playerCtrl.ActionLookup(TargetEnemy.transform.gameObject, 0.1f);
		// At 5 units or less the fighter attacks; at 7 units it moves toward the target until it
		// is within 5.
		if(GetDistanePlayerX(TargetEnemy.transform.position) <= 5)
		{

			PlayerAttack();
		}
		else if(GetDistanePlayerX(TargetEnemy.transform.position) > 5)
		{
			playerCtrl.ActionMoveToNear(TargetEnemy.transform.gameObject, 5);
		}
	}

	private void PlayerActionProcess2(GameObject TargetEnemy)
	{
		playerCtrl.ActionMoveToFar(TargetEnemy.transform.gameObject, 1.0f);
	}

	void PlayerAttack()
	{
		playerCtrl.ActionMove(0);
		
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
			// The basic attack uses a fixed one-second cooldown instead of a base-class value.
			StartCoroutine(AttackSkillDelayTime(0, 1));
			playerCtrl.ActionAttack();
		}
	}

	IEnumerator AttackSkillDelayTime(int _kind, int _playTime)
	{
		yield return new WaitForSeconds(_playTime);
		// Re-enables only the slot named by _kind, so other slots keep their own timers.
		_isSkillAttackOk[_kind] = true;
	}
}
