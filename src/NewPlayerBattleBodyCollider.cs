/*
 * Turns 2D trigger contacts on the body of the battle character under its parent object into
 * damage, knockback, hit effects, sounds and camera zoom. Awake finds the stage manager, effect
 * manager and player controller by tag. Update then polls the stage manager each frame until its
 * stats are ready and fills a five-entry damage table once. OnTriggerEnter2D picks an entry of
 * that table by the tag of the touching collider and passes it to ActionDamage on the parent's
 * NewPlayerBattleController. Some tags also heal the tagged player and refresh the HP display.
 * Contacts that happen before the table is filled pass zero.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPlayerBattleBodyCollider : MonoBehaviour {

	/// <summary>
	/// Controller found on the "Player"-tagged object; the healing branches of OnTriggerEnter2D
	/// raise its hp and add green numbers to its playerDMGText.
	/// </summary>
	protected NewPlayerController playerCtrl;

	//전투시 필요한 플레이어의 정보 BattlePlayerStage와 연결을 위한 선언
	protected NewPlayerBattleController battlePlayerCtrl;

	/// <summary>
	/// Source of the defence value, the five attack values and the three pet function ids read by
	/// this component.
	/// </summary>
	protected NewStageGM newStageGM;
	
	/// <summary>
	/// Plays the hit effects; every attack branch passes effect number 3, and the pet branches pass
	/// 7 to 10.
	/// </summary>
	protected EffectManager_old _effManager;

	/// <summary>
	/// Set once the damage table has been filled, so Update stops polling and the table is never
	/// recomputed afterwards.
	/// </summary>
	protected bool _isBattlePlayerInfoFinish = false;
	/// <summary>
	/// The five attack values copied from the stage manager, used only as inputs to the damage
	/// formula in GetPlayerAttackAndDamage.
	/// </summary>
	protected int _playerAckN;
	protected int _playerAckS1;
	protected int _playerAckS2;
	protected int _playerAckS3;
	protected int _playerAckS4;
	/// <summary>
	/// Reset to 0 in Awake; Update copies the stage value here and waits while it is still 0.
	/// </summary>
	protected int _battlePlayerDef = 0;
	/// <summary>
	/// Index 0 holds the damage for the normal attack value (N), and indexes 1 to 4 hold it for S1
	/// to S4. All entries stay 0 until GetPlayerAttackAndDamage runs.
	/// </summary>
	protected int[] _battlePlayerDamage = new int[5];
	
	
	/// <summary>
	/// Runs before any Update or trigger callback, so every reference used later is cached here. If
	/// an object with any of the three tags is missing, or the parent lacks the controller, the
	/// lookups here and the calls that use them later throw.
	/// </summary>
	void Awake()
	{	
		_battlePlayerDef = 0;
		
		// The battle controller must sit on the direct parent; all damage, knockback and death
		// calls go through it.
		battlePlayerCtrl = transform.parent.GetComponent<NewPlayerBattleController>();
		newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
		_effManager = GameObject.FindGameObjectWithTag ("EffectManager").GetComponent<EffectManager_old>();
		playerCtrl = GameObject.FindGameObjectWithTag("Player").GetComponent<NewPlayerController>();
	}

	// Update is called once per frame
	void Update () 
	{
		// Polls once per frame; after the table is filled this check short-circuits for the rest
		// of the object's life.
		if (!_isBattlePlayerInfoFinish)
		{
			// The stage field is cast to bool before the test.
			if ((bool)newStageGM._isBattlePlayerInfoComplete)
			{
				_battlePlayerDef = newStageGM.battle_char_def;
				
				// Both the defence value and the S4 attack value must be non-zero before the table
				// is built. If either stays 0, polling goes on every frame and hits keep passing 0
				// damage.
				if (_battlePlayerDef != 0 && (int)newStageGM.char_att_s4 != 0)
				{
					_isBattlePlayerInfoFinish = true;
					
					// 플레이어의 공격력을 받아와 저장한다. 어택타입별로 나누어 저장.
					GetPlayerAttackAndDamage();
				}
			}
		}
	}

	// 슈퍼모드 종료.
	void SuperModeEnd()
	{
		// Turns off super armour and the afterimage, and resets the facing scale to 1. This flips
		// the parent back to positive x scale whatever direction it faced.
		battlePlayerCtrl.superArmor = false;
		battlePlayerCtrl.GetComponent<Object_AfterImage>().afterImageEnabled = false;
		battlePlayerCtrl.basScaleX = 1;
		battlePlayerCtrl.transform.localScale = new Vector3(battlePlayerCtrl.basScaleX, 1, 1);
	}

	/// <summary>
	/// Applies the same formula to each of the five attack values against the one defence value,
	/// using integer division throughout. When attack is at most defence, damage is attack/8.
	/// Otherwise it is (attack - defence)/2 + attack/8. Example with defence 40: attack 100 gives
	/// 60/2 + 100/8 = 30 + 12 = 42, attack 30 gives 30/8 = 3, and attack 0 gives 0.
	/// </summary>
	void GetPlayerAttackAndDamage()
	{
		_playerAckN = newStageGM.char_att_n;
		_playerAckS1 = newStageGM.char_att_s1;
		_playerAckS2 = newStageGM.char_att_s2;
		_playerAckS3 = newStageGM.char_att_s3;
		_playerAckS4 = newStageGM.char_att_s4;
		
		// 일반 공격 데미지
		if(_playerAckN <= _battlePlayerDef)
		{
			// Floor of one eighth; attack values from 0 to 7 give 0 damage here.
			_battlePlayerDamage[0] = _playerAckN/8;
		}
		else
		{
			// The result is always above the attack/8 floor, because the subtracted part is
			// positive in this branch.
			_battlePlayerDamage[0] = (_playerAckN - _battlePlayerDef)/2 + (_playerAckN / 8);
		}
		// 스킬 1 데미지
		if(_playerAckS1 <= _battlePlayerDef)
		{
			_battlePlayerDamage[1] = _playerAckS1/8;
		}
		else
		{
			_battlePlayerDamage[1] = (_playerAckS1 - _battlePlayerDef)/2 + (_playerAckS1 / 8);
		}
		// 스킬 2 데미지
		if(_playerAckS2 <= _battlePlayerDef)
		{
			_battlePlayerDamage[2] = _playerAckS2/8;
		}
		else
		{
			_battlePlayerDamage[2] = (_playerAckS2 - _battlePlayerDef)/2 + (_playerAckS2 / 8);
		}
		// 스킬 3 데미지
		if(_playerAckS3 <= _battlePlayerDef)
		{
			_battlePlayerDamage[3] = _playerAckS3/8;
		}
		else
		{
			_battlePlayerDamage[3] = (_playerAckS3 - _battlePlayerDef)/2 + (_playerAckS3 / 8);
		}
		// 스킬 4 데미지
		if(_playerAckS4 <= _battlePlayerDef)
		{
			_battlePlayerDamage[4] = _playerAckS4/8;
		}
		else
		{
			_battlePlayerDamage[4] = (_playerAckS4 - _battlePlayerDef)/2 + (_playerAckS4 / 8);
		}
	}





	/// <summary>
	/// Maps 1 to 12 onto the matching sound clip; any other value plays nothing. Arm and body tags
	/// pass Random.Range(6, 13), which is 6 to 12 because the int upper bound is exclusive. Bullet
	/// and pet tags pass Random.Range(1, 6), which is 1 to 5.
	/// </summary>
	void MonsterHitEffectSound(int _effectSound)
	{
		switch (_effectSound)
		{
		case 1 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_01.Play ();break;
		case 2 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_02.Play ();break;
		case 3 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_03.Play ();break;
		case 4 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_04.Play ();break;
		case 5 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_05.Play ();break;
		case 6 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_06.Play ();break;
		case 7 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_07.Play ();break;
		case 8 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_08.Play ();break;
		case 9 : PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_09.Play ();break;
		case 10: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_10.Play ();break;
		case 11: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_11.Play ();break;
		case 12: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_12.Play ();break;
		}
	}



	/// <summary>
	/// Repeats the push applied on entry when the body leaves a move-stop zone. This moves the
	/// character one more unit in the same direction and gives it upward velocity 25 again.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		// 이동금지 구역에 머물러있다가 빠져나갈때 누설금지.
		if(other.tag == "MoveStopCollider1")
		{
			// Sets the velocity outright instead of adding to it, so any horizontal speed is
			// cleared as well.
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			// Shifts local position by +1 on x for zone 1; zone 2 below shifts by -1.
			battlePlayerCtrl.transform.localPosition = new Vector3(battlePlayerCtrl.transform.localPosition.x + 1, battlePlayerCtrl.transform.localPosition.y, battlePlayerCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			battlePlayerCtrl.transform.localPosition = new Vector3(battlePlayerCtrl.transform.localPosition.x - 1, battlePlayerCtrl.transform.localPosition.y, battlePlayerCtrl.transform.localPosition.z);
		}
	}
	
/////////////////////////////// 적 공격 //////////////////////////////////
	void OnTriggerEnter2D(Collider2D other)
	{
		// 이동금지 구역.
		if(other.tag == "MoveStopCollider1")
		{
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			battlePlayerCtrl.transform.localPosition = new Vector3(battlePlayerCtrl.transform.localPosition.x + 1, battlePlayerCtrl.transform.localPosition.y, battlePlayerCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			battlePlayerCtrl.transform.localPosition = new Vector3(battlePlayerCtrl.transform.localPosition.x - 1, battlePlayerCtrl.transform.localPosition.y, battlePlayerCtrl.transform.localPosition.z);
		}

		// Starts a second, independent if-chain, so a move-stop contact is also checked here. Its
		// tags match none of these branches, though. In each attack branch the order is effect,
		// optional knockback, sound, then damage, with zoom and heal after.
		if(other.tag == "PlayerArm")
		{
			_effManager.EffectSelect(3, gameObject);
			// Arm tags use sound numbers 6 to 12, while bullet tags further down use 1 to 5.
			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[0]);
		}
		else if(other.tag == "PlayerArm1")
		{
			_effManager.EffectSelect(3, gameObject);

			// Knockback direction follows the sign of the attacker's x scale. A positive scale
			// pushes the character +1 in world x, and zero or negative pushes it -1. Unlike the
			// move-stop branches, this moves world position rather than local position.
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[1]);
		}
		else if(other.tag == "PlayerArm2")
		{
			_effManager.EffectSelect(3, gameObject);
			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[2]);
		}
		else if(other.tag == "PlayerArm3")
		{
			_effManager.EffectSelect(3, gameObject);
			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[3]);
			// Passing true means the camera zoom fires on only about one hit in three, as worked
			// out in EnemyHitZoomIn.
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "PlayerArm4")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			// Upward velocity 30 here, where PlayerArm1 uses 25; the same tag family shares damage
			// index 4.
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player03_02_S4_Arm")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player03_10_S4_Body")
		{
			_effManager.EffectSelect(3, gameObject);
			// This branch sets velocity before the position shift, which the others do after it.
			// Both write different properties, so the order does not change the result.
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			MonsterHitEffectSound(Random.Range(6, 13));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "PlayerBullet")
		{
			_effManager.EffectSelect(3, gameObject);
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[0]);
		}
		else if(other.tag == "PlayerBullet1")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[1]);
		}
		else if(other.tag == "PlayerBullet2")
		{
			_effManager.EffectSelect(3, gameObject);
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[2]);
		}
		else if(other.tag == "PlayerBullet3")
		{
			_effManager.EffectSelect(3, gameObject);
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[3]);
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "PlayerBullet4")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				// PlayerBullet4 knocks back 2 units, where the matching arm tag uses 1.
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_02_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_03_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 0.5f, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 0.5f, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_04_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);

			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}

			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			// Heal is 3% of the index-4 damage, truncated toward zero. For example, damage 42
			// gives (int)1.26 = 1 hp. The value is clamped between 0 and hpMax, and the HP display
			// is then refreshed with the new values.
			playerCtrl.playerDMGText.Add((int)((_battlePlayerDamage[4] * 0.03f)),Color.green);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_battlePlayerDamage[4] * 0.03f), 0, playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_05_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);

			// This heal is 5% of the same damage. Damage 42 gives (int)2.1 = 2, and damage below
			// 20 heals 0 while still showing a green "0".
			playerCtrl.playerDMGText.Add(((int)(_battlePlayerDamage[4] * 0.05f)).ToString(), Color.green);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_battlePlayerDamage[4] * 0.05f), 0, playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);

			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_06_S3_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[3]);
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "Player01_06_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			// Upward velocity is only 10 here, lighter than the 25 or 30 of the other launching
			// branches.
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 10;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_07_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 0.5f, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 0.5f, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			
			// Heal is 7% of the index-4 damage. Damage 100 gives 7 hp before the clamp to hpMax.
			playerCtrl.playerDMGText.Add(((int)(_battlePlayerDamage[4] * 0.07f)).ToString(), Color.green);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_battlePlayerDamage[4] * 0.07f), 0, playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_08_S3_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[3]);
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "Player01_08_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			
			// Heal is 10% of the index-4 damage. Damage 42 gives (int)4.2 = 4.
			playerCtrl.playerDMGText.Add(((int)(_battlePlayerDamage[4] * 0.1f)).ToString(), Color.green);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_battlePlayerDamage[4] * 0.1f), 0, playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_09_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 1, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player01_10_S3_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 2, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			MonsterHitEffectSound(Random.Range(1, 6));
			// Damage uses the skill 3 value, and the heal below is 5% of it.
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[3]);
			
			// The damage 42 gives (int)2.1 = 2 hp.
			playerCtrl.playerDMGText.Add(((int)(_battlePlayerDamage[3] * 0.05f)).ToString(), Color.green);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_battlePlayerDamage[3] * 0.05f), 0, playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "Player01_10_Bullet")
		{
			_effManager.EffectSelect(3, gameObject);
			
			if(other.transform.localScale.x > 0)
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x + 0.5f, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			else
			{
				battlePlayerCtrl.transform.position = new Vector3(battlePlayerCtrl.transform.position.x - 0.5f, battlePlayerCtrl.transform.position.y, battlePlayerCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[4]);
			
			playerCtrl.playerDMGText.Add(((int)(_battlePlayerDamage[4] * 0.1f)).ToString(), Color.green);
			// Same 10% heal as Player01_08_Bullet, with a smaller 0.5-unit knockback and no launch
			// velocity.
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_battlePlayerDamage[4] * 0.1f), 0, playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn(false);
		}
		else if(other.tag == "Player02_01_02_Bullet")
		{
			// No knockback shift here, only an upward launch of 25 and index-2 damage.
			_effManager.EffectSelect(3, gameObject);
			battlePlayerCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			MonsterHitEffectSound(Random.Range(1, 6));
			battlePlayerCtrl.ActionDamage(_battlePlayerDamage[2]);
		}
		else if(other.name == "DeathCollider")
		{
			battlePlayerCtrl.Dead(false);
		}

////////////////////////////////// 펫 /////////////////////////////////		
		else if(other.tag == "PetBullet")
		{
			// Checks the three pet slots together, trying function ids 1 to 4 in that order; the
			// first id found in any slot decides the effect and damage. For example, slots (3, 1,
			// 0) take the id-1 branch.
			if( newStageGM.pet_func_id == 1 || newStageGM.pet_func_id2 == 1 || newStageGM.pet_func_id3 == 1)
			{
				_effManager.EffectSelect(7, gameObject);
				battlePlayerCtrl.ActionDamage(_battlePlayerDamage[0]);
			}
			else if( newStageGM.pet_func_id == 2 || newStageGM.pet_func_id2 == 2 || newStageGM.pet_func_id3 == 2)
			{
				_effManager.EffectSelect(8, gameObject);
				battlePlayerCtrl.ActionDamage(_battlePlayerDamage[1]);
			}
			else if( newStageGM.pet_func_id == 3 || newStageGM.pet_func_id2 == 3 || newStageGM.pet_func_id3 == 3)
			{
				_effManager.EffectSelect(9, gameObject);
				battlePlayerCtrl.ActionDamage(_battlePlayerDamage[2]);
			}
			else if( newStageGM.pet_func_id == 4 || newStageGM.pet_func_id2 == 4 || newStageGM.pet_func_id3 == 4)
			{
				_effManager.EffectSelect(10, gameObject);
				battlePlayerCtrl.ActionDamage(_battlePlayerDamage[3]);
			}
			// Plays on every PetBullet contact, even when no slot holds ids 1 to 4. In that case
			// no effect is played and no damage is passed.
			MonsterHitEffectSound(Random.Range(1, 6));
		}
	}





	/// <summary>
	/// With the default false, every call zooms. With true, Random.Range(1, 4) yields 1, 2 or 3, so
	/// the zoom happens with chance 1/3. The camera must carry NewCameraFollow.
	/// </summary>
	void EnemyHitZoomIn(bool _isRandom = false)
	{
		if(_isRandom)
		{

			if(Random.Range(1, 4) == 1)
			{
				// Both paths pass the same two arguments to AddCameraSize; only how often the call
				// happens differs.
				Camera.main.GetComponent<NewCameraFollow>().AddCameraSize(-0.01f, -0.3f);
			}
		}
		else
		{
			Camera.main.GetComponent<NewCameraFollow>().AddCameraSize(-0.01f, -0.3f);
		}
	}

}
