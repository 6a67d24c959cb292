/*
 * Applies hits, knockback and trigger events to the player object that this collider is a child
 * of, and switches its whole behaviour on the static mode name in GMNewItemSelect. Awake caches
 * the parent controller and the scene managers. Update then polls the stage manager each frame
 * until defence, and in battle mode the five attack stats, are ready, and sets _isPlayerInfoFinish
 * so the polling stops. In stage mode, OnTriggerEnter2D reads damage from the touching enemy arm,
 * bullet or skill and reduces it by the cached defence. In battle mode it instead picks one of
 * five damage values precomputed by GetBattlePlayerAttackAndDamage, chosen by the hitter's tag.
 * Every damaging hit ends in playerCtrl.ActionDamage, and several battle tags also heal the battle
 * player and refresh the HP display.
 */
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPlayerBodyCollider : MonoBehaviour
{
	/// <summary>
	/// Parent controller that receives every position shift, velocity change and ActionDamage call.
	/// Awake takes it from transform.parent, so this object must sit directly under the player.
	/// </summary>
	protected NewPlayerController playerCtrl;
	protected NewStageGM newStageGM;
	protected EffectManager_old _effManager;
	/// <summary>
	/// Looked up only in battle mode, in Start. The healing branches dereference it, and they are
	/// reached only in that mode.
	/// </summary>
	protected NewPlayerBattleController battlePlayerCtrl;
	/// <summary>
	/// Overwritten on each enemy arm hit with the components of the enemy that struck, so these
	/// hold the last attacker rather than a fixed target.
	/// </summary>
	protected NewEnemyController enemyCtrl;
    protected NewEnemyMain newEnemyMain;

	/// <summary>
	/// Scratch values for a stage-mode hit. The first is the sideways shift, always set to 1.0. The
	/// second is a roll from 0 to 10 that launches the player upward only on 0, about a 1 in 11
	/// chance. The third is the launch speed, drawn from 10 to 30.
	/// </summary>
	private float _monsterActionRnd;
	private int _monsterActionRnd2;
	private float _monsterActionRnd3;

	/// <summary>
	/// Precomputed battle damage per attack slot: index 0 comes from the normal attack and 1 to 4
	/// from S1 to S4. It stays all zero until Update's battle branch sets the latch, so any hit
	/// that lands earlier deals 0.
	/// </summary>
	protected int[] _playerDamage = new int[5];

	/// <summary>
	/// Defence copied from newStageGM.char_def. A value of zero also serves as the not-ready signal
	/// in Update.
	/// </summary>
	protected int _playerDef;
	/// <summary>
	/// Flag that ends Update's polling once the stats are loaded. Nothing in this class resets it.
	/// </summary>
	protected bool _isPlayerInfoFinish;
	protected int _battlePlayerAckN;
	protected int _battlePlayerAckS1;
	protected int _battlePlayerAckS2;
	protected int _battlePlayerAckS3;
	protected int _battlePlayerAckS4;


	/// <summary>
	/// These lookups need a NewPlayerController on the parent and scene objects tagged
	/// GameController and EffectManager to exist before this runs. A missing one fails here or on
	/// first use.
	/// </summary>
	void Awake()
	{
		_playerDef = 0;

        playerCtrl = this.transform.parent.GetComponent<NewPlayerController>();
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
		_effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<EffectManager_old>();
	}


	/// <summary>
	/// The battle controller is looked up only in battle mode, so in stage mode battlePlayerCtrl
	/// stays null.
	/// </summary>
	void Start()
	{
		if(GMNewItemSelect._pssModeName == "battle")
		{
			battlePlayerCtrl = GameObject.FindGameObjectWithTag("PlayerBattle").GetComponent<NewPlayerBattleController>();
		}
	}


	/// <summary>
	/// Repeats each frame until the manager's completion flag is set and the needed stats are
	/// nonzero, then returns at once on every later frame.
	/// </summary>
	void Update()
	{
		if(GMNewItemSelect._pssModeName != "battle")
		{
			if(_isPlayerInfoFinish)
			{
				return;
			}

			// Stage mode waits for both defence and the S4 attack to be nonzero. A character whose
			// actual defence or S4 attack is 0 therefore keeps this check running every frame.
			if(newStageGM._isPlayerInfoComplete)
			{
				// The cast truncates the manager's defence value to an int.
				_playerDef = (int)newStageGM.char_def;
				if(_playerDef != 0 && newStageGM.char_att_s4 != 0)
				{
					_isPlayerInfoFinish = true;
				}
			}
		}
		else
		{
			if(_isPlayerInfoFinish)
			{
				return;
			}

			// Battle mode requires only nonzero defence. The damage table is built exactly once,
			// right after the flag is set.
			if(newStageGM._isBattlePlayerInfoComplete)
			{
				_playerDef = (int)newStageGM.char_def;
				if(_playerDef != 0)
				{
					_isPlayerInfoFinish = true;
					GetBattlePlayerAttackAndDamage();
				}
			}
		}
	}


	/// <summary>
	/// Fills _playerDamage from the five battle attack stats against _playerDef, using integer
	/// division. An attack at or below defence keeps one eighth of its value; an attack above
	/// defence adds half the excess on top. Example with defence 40: attack 100 gives
	/// (60/2)+(100/8) = 30+12 = 42, attack 30 gives 30/8 = 3, and attack 7 gives 0.
	/// </summary>
	void GetBattlePlayerAttackAndDamage()
	{
		// Each stat is cast to int before the arithmetic, so every later division truncates.
		_battlePlayerAckN = (int)newStageGM.battle_char_att_n;
		_battlePlayerAckS1 = (int)newStageGM.battle_char_att_s1;
		_battlePlayerAckS2 = (int)newStageGM.battle_char_att_s2;
		_battlePlayerAckS3 = (int)newStageGM.battle_char_att_s3;
		_battlePlayerAckS4 = (int)newStageGM.battle_char_att_s4;

		if(_battlePlayerAckN <= _playerDef)
		{
			_playerDamage[0] = _battlePlayerAckN / 8;
		}
		else
		{
			_playerDamage[0] = ((_battlePlayerAckN - _playerDef) / 2) + (_battlePlayerAckN / 8);
		}

		// The S1 to S4 slots follow the same rule, and each result is stored at its own index.
		if(_battlePlayerAckS1 <= _playerDef)
		{
			_playerDamage[1] = _battlePlayerAckS1 / 8;
		}
		else
		{
			_playerDamage[1] = ((_battlePlayerAckS1 - _playerDef) / 2) + (_battlePlayerAckS1 / 8);
		}

		if(_battlePlayerAckS2 <= _playerDef)
		{
			_playerDamage[2] = _battlePlayerAckS2 / 8;
		}
		else
		{
			_playerDamage[2] = ((_battlePlayerAckS2 - _playerDef) / 2) + (_battlePlayerAckS2 / 8);
		}

		if(_battlePlayerAckS3 <= _playerDef)
		{
			_playerDamage[3] = _battlePlayerAckS3 / 8;
		}
		else
		{
			_playerDamage[3] = ((_battlePlayerAckS3 - _playerDef) / 2) + (_battlePlayerAckS3 / 8);
		}

		if(_battlePlayerAckS4 <= _playerDef)
		{
			_playerDamage[4] = _battlePlayerAckS4 / 8;
		}
		else
		{
			_playerDamage[4] = ((_battlePlayerAckS4 - _playerDef) / 2) + (_battlePlayerAckS4 / 8);
		}
	}


	/// <summary>
	/// Plays one of twelve numbered hit sounds; any value outside 1 to 12 plays nothing. Arm and
	/// body hits pass Random.Range(6, 13), which gives 6 to 12. Bullets pass Random.Range(1, 6),
	/// which gives 1 to 5, because the int overload excludes its upper bound.
	/// </summary>
	void MonsterHitEffectSound(int _effectSound)
	{
		switch(_effectSound)
		{
		case 1:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_01.Play();
			break;
		case 2:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_02.Play();
			break;
		case 3:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_03.Play();
			break;
		case 4:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_04.Play();
			break;
		case 5:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_05.Play();
			break;
		case 6:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_06.Play();
			break;
		case 7:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_07.Play();
			break;
		case 8:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_08.Play();
			break;
		case 9:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_09.Play();
			break;
		case 10:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_10.Play();
			break;
		case 11:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_11.Play();
			break;
		case 12:
			PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_12.Play();
			break;

		}
	}


	/// <summary>
	/// Leaving a move-stop collider applies the same nudge as entering one: an upward velocity of
	/// 25 plus a one-unit local shift. The shift is rightward for MoveStopCollider1 and leftward
	/// for MoveStopCollider2, so the player is pushed on both edges of the blocked spot.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "MoveStopCollider1")
		{
			playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
			playerCtrl.transform.localPosition = new Vector3(playerCtrl.transform.localPosition.x + 1.0f, playerCtrl.transform.localPosition.y, playerCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
			playerCtrl.transform.localPosition = new Vector3(playerCtrl.transform.localPosition.x - 1.0f, playerCtrl.transform.localPosition.y, playerCtrl.transform.localPosition.z);
		}
	}


	/// <summary>
	/// The move-stop nudge runs first. A separate chain follows, chosen by mode and keyed mostly on
	/// tag with a few names, and at most one branch of that chain runs per contact.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "MoveStopCollider1")
		{
			playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
			playerCtrl.transform.localPosition = new Vector3(playerCtrl.transform.localPosition.x + 1.0f, playerCtrl.transform.localPosition.y, playerCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
			playerCtrl.transform.localPosition = new Vector3(playerCtrl.transform.localPosition.x - 1.0f, playerCtrl.transform.localPosition.y, playerCtrl.transform.localPosition.z);
		}

		if(GMNewItemSelect._pssModeName != "battle")
		{
			#region 몬스터 공격에 관하여
		
			// Arm hits are gated by the enemy's attackEnabled flag, which is cleared on the first
			// contact so that one swing damages once. A disabled arm returns from the whole
			// method.
			if(other.tag == "EnemyArm")
			{
				enemyCtrl = other.GetComponentInParent<NewEnemyController>();
				newEnemyMain = other.GetComponentInParent<NewEnemyMain>();

				int _damage1 = 0;

				if(false == enemyCtrl.attackEnabled)
				{
					return;
				}
		
				enemyCtrl.attackEnabled = false;
		
				_effManager.EffectSelect(12, this.gameObject);
		
				_monsterActionRnd = 1.0f;
				// The int overload of Random.Range returns 0 to 10 because it excludes the max.
				// The float overload on the next line includes both ends.
				_monsterActionRnd2 = UnityEngine.Random.Range(0, 11);
				_monsterActionRnd3 = UnityEngine.Random.Range(10.0f, 30.0f);
				
				if(_monsterActionRnd2 == 0)
				{
					playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * _monsterActionRnd3;
				}
				
				// The sideways shift follows the enemy's facing: a positive localScale.x moves the
				// player +1 in world x, and anything else moves them -1.
				if(enemyCtrl.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				
				// The knockback x is negated before it reaches the animator, while y passes
				// through unchanged.
				playerCtrl.AddForceAnimatorVx(-enemyCtrl.attackNockBackVector.x);
				playerCtrl.AddForceAnimatorVy(enemyCtrl.attackNockBackVector.y);

				#region 몬스터 공격력 계산
				//몬스터 공격력, 플레이어 방어력에 기반한 실제 입히는 데미지
				if(newEnemyMain.enemyAttackNum <= _playerDef)
				{
					_damage1 = (int)(newEnemyMain.enemyAttackNum / 8);
				}
				else
				{
					// Same reduction as the battle table, with a cast to int at the end. With
					// attack 100 and defence 40 this yields 42.
					_damage1 = (int)(((newEnemyMain.enemyAttackNum - _playerDef) / 2) + (newEnemyMain.enemyAttackNum / 8));
				}
				#endregion

				playerCtrl.ActionDamage(_damage1);
			}
			else if(other.tag == "EnemyArm2")
			{
				// The second and third arm tags repeat this flow but read enemyAttackNum2 and
				// enemyAttackNum3.
				enemyCtrl = other.GetComponentInParent<NewEnemyController>();
				newEnemyMain = other.GetComponentInParent<NewEnemyMain>();

				int _damage2 = 0;

				if(false == enemyCtrl.attackEnabled)
				{
					return;
				}
		
				enemyCtrl.attackEnabled = false;
		
				_effManager.EffectSelect(12, this.gameObject);
		
				_monsterActionRnd = 1.0f;
				_monsterActionRnd2 = UnityEngine.Random.Range(0, 11);
				_monsterActionRnd3 = UnityEngine.Random.Range(10.0f, 30.0f);
				
				if(_monsterActionRnd2 == 0)
				{
					playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * _monsterActionRnd3;
				}
				
				if(enemyCtrl.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				
				playerCtrl.AddForceAnimatorVx(-enemyCtrl.attackNockBackVector.x);
				playerCtrl.AddForceAnimatorVy(enemyCtrl.attackNockBackVector.y);

				#region 몬스터 공격력 계산1
				//몬스터 공격력, 플레이어 방어력에 기반한 실제 입히는 데미지
				if(newEnemyMain.enemyAttackNum2 <= _playerDef)
				{
					_damage2 = (int)(newEnemyMain.enemyAttackNum2 / 8);
				}
				else
				{
					_damage2 = (int)(((newEnemyMain.enemyAttackNum2 - _playerDef) / 2) + (newEnemyMain.enemyAttackNum2 / 8));
				}
				#endregion

				playerCtrl.ActionDamage(_damage2);
			}
			else if(other.tag == "EnemyArm3")
			{
				enemyCtrl = other.GetComponentInParent<NewEnemyController>();
				newEnemyMain = other.GetComponentInParent<NewEnemyMain>();
				int _damage3 = 0;

				if(false == enemyCtrl.attackEnabled)
				{
					return;
				}
		
				enemyCtrl.attackEnabled = false;
		
				_effManager.EffectSelect(12, this.gameObject);
		
				_monsterActionRnd = 1.0f;
				_monsterActionRnd2 = UnityEngine.Random.Range(0, 11);
				_monsterActionRnd3 = UnityEngine.Random.Range(10.0f, 30.0f);
				
				if(_monsterActionRnd2 == 0)
				{
					playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * _monsterActionRnd3;
				}
				
				if(enemyCtrl.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				
				playerCtrl.AddForceAnimatorVx(-enemyCtrl.attackNockBackVector.x);
				playerCtrl.AddForceAnimatorVy(enemyCtrl.attackNockBackVector.y);

				#region 몬스터 공격력 계산2
				//몬스터 공격력, 플레이어 방어력에 기반한 실제 입히는 데미지
				if(newEnemyMain.enemyAttackNum3 <= _playerDef)
				{
					_damage3 = (int)(newEnemyMain.enemyAttackNum3 / 8);
				}
				else
				{
					_damage3 = (int)(((newEnemyMain.enemyAttackNum3 - _playerDef) / 2) + (newEnemyMain.enemyAttackNum3 / 8));
				}
				#endregion

				playerCtrl.ActionDamage(_damage3);
			}
			else if(other.tag == "EnemyArmBullet")
			{
				int _damage4, _damage4_1;
				// A bullet carries its own attack value and its own attackEnabled flag, so each
				// bullet hits once whatever the enemy's arm state. The sideways shift here uses
				// the bullet's own scale rather than the enemy's.
				NewFireBullet _monsterBullet = other.transform.GetComponent<NewFireBullet>();
				_damage4 = _monsterBullet.enemyBulletAtk;
				
				if(_monsterBullet.attackEnabled)
				{
					_monsterBullet.attackEnabled = false;
					
					_effManager.EffectSelect(12, this.gameObject);
						
					_monsterActionRnd = 1.0f;
					_monsterActionRnd2 = UnityEngine.Random.Range(0, 11);
					_monsterActionRnd3 = UnityEngine.Random.Range(10.0f, 30.0f);
						
					if(_monsterActionRnd2 == 0)
					{
						playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * _monsterActionRnd3;
					}
						
					if(other.transform.localScale.x > 0)
					{
						playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
					}
					else
					{
						playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
					}
						
					playerCtrl.AddForceAnimatorVx(-_monsterBullet.attackNockBackVector.x);
					playerCtrl.AddForceAnimatorVy(_monsterBullet.attackNockBackVector.y);
					
					#region 몬스터 공격력 계산4
					//몬스터 공격력, 플레이어 방어력에 기반한 실제 입히는 데미지
					if(_damage4 <= _playerDef)
					{
						// Integer division: a bullet attack of 20 against defence 40 deals 20/8 =
						// 2.
						_damage4_1 = _damage4 / 8;
					}
					else
					{
						_damage4_1 = ((_damage4 - _playerDef) / 2) + (_damage4 / 8);
					}
					#endregion
					
					playerCtrl.ActionDamage(_damage4_1);
				}
			}
			else if(other.tag == "EnemySkill")
			{
				// Skill hits have no attackEnabled gate, so every entry damages. The amount comes
				// straight from the parent's NewAttackItemDamage and is not reduced by _playerDef.
				_effManager.EffectSelect(12, this.gameObject);
						
				_monsterActionRnd = 1.0f;
				_monsterActionRnd2 = UnityEngine.Random.Range(0, 11);
				_monsterActionRnd3 = UnityEngine.Random.Range(10.0f, 30.0f);
						
				if(_monsterActionRnd2 == 0)
				{
					playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * _monsterActionRnd3;
				}
						
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - _monsterActionRnd, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				
				NewAttackItemDamage _monsterBullet = other.transform.parent.GetComponent<NewAttackItemDamage>();
				playerCtrl.ActionDamage(_monsterBullet.attackItemDamage);
			}
			#endregion
			#region 스킬 게이트 관련
			else if(other.name == "GateTrigger1")
			{
				// Gate triggers are matched by object name. Each one sets a static stage flag and
				// is then deactivated, so it fires once.
				NewStageGM.stageGateTrigger1 = true;
				other.gameObject.SetActive(false);
			}
			else if(other.name == "GateTrigger2")
			{
				NewStageGM.stageGateTrigger2 = true;
				other.gameObject.SetActive(false);
			}
			#endregion
			#region 카메라 이동 트리거
			else if(other.tag == "CameraTrigger")
			{
				// The camera trigger hands its param to the main camera's follow script.
				Camera.main.GetComponent<NewCameraFollow>().SetCamera(other.GetComponent<NewCameraTrigger>().param);
			}
			#endregion	
		}
		else
		{
			#region 몬스터 공격에 관하여
			// In battle mode the hitter's tag selects which precomputed _playerDamage slot
			// applies, and defence was already folded in when the table was built.
			if(other.tag == "PlayerArm_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[0]);
			}
			else if(other.tag == "PlayerArm1_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				// Tags that shift the player move them along the hitter's facing by 0.5, 1 or 2
				// units. Some also set an upward velocity of 10, 25 or 30, and the values differ
				// per tag.
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[1]);
			}
			else if(other.tag == "PlayerArm2_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[2]);
			}
			else if(other.tag == "PlayerArm3_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[3]);
			}
			else if(other.tag == "PlayerArm4_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				// The S4 arm and body tags launch at 30, while the S1 arm uses 25.
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player03_02_S4_Arm_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player03_10_S4_Body_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				MonsterHitEffectSound(UnityEngine.Random.Range(6, 13));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "PlayerBullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				
				// Bullet tags draw sounds 1 to 5 instead of the 6 to 12 used by arm hits.
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[0]);
			}
			else if(other.tag == "PlayerBullet1_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[1]);
			}
			else if(other.tag == "PlayerBullet2_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[2]);
			}
			else if(other.tag == "PlayerBullet3_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[3]);
			}
			else if(other.tag == "PlayerBullet4_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;

				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player01_02_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player01_03_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 0.5f, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 0.5f, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player01_04_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);

				// These tags also heal battlePlayerCtrl by a fraction of the slot 4 damage,
				// truncated and clamped to the range 0 to hpMax, then refresh the HP display.
				// Example at 3%: slot 4 damage of 200 heals 6, and any damage under 34 heals 0.
				battlePlayerCtrl.playerDMGText.Add((int)(_playerDamage[4] * 0.03f), Color.green, 0f);
				battlePlayerCtrl.hp = Mathf.Clamp(battlePlayerCtrl.hp + (int)(_playerDamage[4] * 0.03f), 0, battlePlayerCtrl.hpMax);
				newStageGM.BattleHPDisplay(battlePlayerCtrl.hp, battlePlayerCtrl.hpMax);
			}
			else if(other.tag == "Player01_05_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
				
				// At 5%, a slot 4 damage of 200 heals 10.
				battlePlayerCtrl.playerDMGText.Add(((int)(_playerDamage[4] * 0.05f)).ToString(), Color.green, 0f);
				battlePlayerCtrl.hp = Mathf.Clamp(battlePlayerCtrl.hp + (int)(_playerDamage[4] * 0.05f), 0, battlePlayerCtrl.hpMax);
				newStageGM.BattleHPDisplay(battlePlayerCtrl.hp, battlePlayerCtrl.hpMax);
			}
			else if(other.tag == "Player01_06_S3_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				// S3 bullet tags take their damage from slot 3, while the plain numbered bullet
				// tags mostly use slot 4.
				playerCtrl.ActionDamage(_playerDamage[3]);
			}
			else if(other.tag == "Player01_06_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 10.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player01_07_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 0.5f, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 0.5f, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
				
				// At 7%, a slot 4 damage of 200 heals 14.
				battlePlayerCtrl.playerDMGText.Add(((int)(_playerDamage[4] * 0.07f)).ToString(), Color.green, 0f);
				battlePlayerCtrl.hp = Mathf.Clamp(battlePlayerCtrl.hp + (int)(_playerDamage[4] * 0.07f), 0, battlePlayerCtrl.hpMax);
				newStageGM.BattleHPDisplay(battlePlayerCtrl.hp, battlePlayerCtrl.hpMax);
			}
			else if(other.tag == "Player01_08_S3_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[3]);
			}
			else if(other.tag == "Player01_08_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
				
				// At 10%, a slot 4 damage of 200 heals 20.
				battlePlayerCtrl.playerDMGText.Add(((int)(_playerDamage[4] * 0.1f)).ToString(), Color.green, 0f);
				battlePlayerCtrl.hp = Mathf.Clamp(battlePlayerCtrl.hp + (int)(_playerDamage[4] * 0.1f), 0, battlePlayerCtrl.hpMax);
				newStageGM.BattleHPDisplay(battlePlayerCtrl.hp, battlePlayerCtrl.hpMax);
			}
			else if(other.tag == "Player01_09_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 1, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
			}
			else if(other.tag == "Player01_10_S3_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 2, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[3]);
				
				// This heal is computed from slot 3 damage, the same slot as the hit itself.
				battlePlayerCtrl.playerDMGText.Add(((int)(_playerDamage[3] * 0.05f)).ToString(), Color.green, 0f);
				// The clamp keeps hp between 0 and hpMax, so a heal at full HP changes nothing.
				battlePlayerCtrl.hp = Mathf.Clamp(battlePlayerCtrl.hp + (int)(_playerDamage[3] * 0.05f), 0, battlePlayerCtrl.hpMax);
				newStageGM.BattleHPDisplay(battlePlayerCtrl.hp, battlePlayerCtrl.hpMax);
			}
			else if(other.tag == "Player01_10_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				if(other.transform.localScale.x > 0)
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x + 0.5f, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				else
				{
					playerCtrl.transform.position = new Vector3(playerCtrl.transform.position.x - 0.5f, playerCtrl.transform.position.y, playerCtrl.transform.position.z);
				}
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[4]);
				
				battlePlayerCtrl.playerDMGText.Add(((int)(_playerDamage[4] * 0.1f)).ToString(), Color.green, 0f);
				battlePlayerCtrl.hp = Mathf.Clamp(battlePlayerCtrl.hp + (int)(_playerDamage[4] * 0.1f), 0, battlePlayerCtrl.hpMax);
				newStageGM.BattleHPDisplay(battlePlayerCtrl.hp, battlePlayerCtrl.hpMax);
			}
			else if(other.tag == "Player02_01_02_Bullet_Battle")
			{
				_effManager.EffectSelect(12, this.gameObject);
				// Launches the player upward without any sideways shift.
				playerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25.0f;
				
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
				playerCtrl.ActionDamage(_playerDamage[2]);
			}
			#endregion
			#region 낙하 감지
			else if(other.name == "DeathCollider")
			{
				// A trigger named DeathCollider calls Dead(false) only in battle mode. The
				// solid-collision handler at the end calls Dead(true) in either mode.
				playerCtrl.Dead(false);
			}
			#endregion
			#region 펫 발사체 공격
			else if(other.tag == "PetBullet_Battle")
			{
				// The pet effect is chosen by the first function id from 1 to 4 found in any of
				// the three pet slots, checked in ascending order, so an id of 1 in any slot
				// outranks an id of 2. The ids are ObscuredInt values compared through Equals with
				// a cast. If no slot holds 1 to 4, no effect or damage applies.
				if(newStageGM.battle_pet_func_id.Equals((ObscuredInt)1) ||
				   newStageGM.battle_pet_func_id2.Equals((ObscuredInt)1) ||
				   newStageGM.battle_pet_func_id3.Equals((ObscuredInt)1))
				{
					_effManager.EffectSelect(7, this.gameObject);
					playerCtrl.ActionDamage(_playerDamage[0]);
				}
				else if(newStageGM.battle_pet_func_id.Equals((ObscuredInt)2) ||
				        newStageGM.battle_pet_func_id2.Equals((ObscuredInt)2) ||
				        newStageGM.battle_pet_func_id3.Equals((ObscuredInt)2))
				{
					_effManager.EffectSelect(8, this.gameObject);
					playerCtrl.ActionDamage(_playerDamage[1]);
				}
				else if(newStageGM.battle_pet_func_id.Equals((ObscuredInt)3) ||
				        newStageGM.battle_pet_func_id2.Equals((ObscuredInt)3) ||
				        newStageGM.battle_pet_func_id3.Equals((ObscuredInt)3))
				{
					_effManager.EffectSelect(9, this.gameObject);
					playerCtrl.ActionDamage(_playerDamage[2]);
				}
				else if(newStageGM.battle_pet_func_id.Equals((ObscuredInt)4) ||
				        newStageGM.battle_pet_func_id2.Equals((ObscuredInt)4) ||
				        newStageGM.battle_pet_func_id3.Equals((ObscuredInt)4))
				{
					_effManager.EffectSelect(10, this.gameObject);
					playerCtrl.ActionDamage(_playerDamage[3]);
				}
				
				// The bullet sound plays whether or not a pet id matched.
				MonsterHitEffectSound(UnityEngine.Random.Range(1, 6));
			}
			#endregion
		}

	}


	/// <summary>
	/// Ends super mode by clearing super armour and the after-image. It also resets both the base
	/// scale x and the current scale x to 1.0, which leaves the player facing positive x.
	/// </summary>
	void SuperModeEnd()
	{
		playerCtrl.superArmor = false;
		playerCtrl.GetComponent<Object_AfterImage>().afterImageEnabled = false;
		playerCtrl.basScaleX = 1.0f;
		playerCtrl.transform.localScale = new Vector3(playerCtrl.basScaleX, 1.0f, 1.0f);
	}


	/// <summary>
	/// A solid collision with an object named DeathCollider kills via Dead(true) in any mode. The
	/// match is by name, not by tag.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{
		if(col.gameObject.name == "DeathCollider")
		{
			playerCtrl.Dead(true);
			return;
		}
	}
}
