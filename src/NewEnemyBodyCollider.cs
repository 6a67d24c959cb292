/*
 * Turns player attacks that touch an enemy's trigger collider into damage, hit effects, sounds,
 * knockback and camera zoom, and pushes the enemy off movement stop colliders. Awake finds the
 * effect manager, the stage manager, the player and the enemy's own controller and stats. Start
 * reads the player's five attack values and the enemy's defense once, and stores one damage value
 * per attack slot. OnTriggerEnter2D picks a branch by the other collider's tag, and each branch
 * hands one stored damage slot to the enemy controller's ActionDamage. Some branches also heal the
 * player by a share of that damage and refresh the HP display, and the pet branch picks its slot
 * from the stage manager's pet ids.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewEnemyBodyCollider : MonoBehaviour
{
	// 적 태그를 달은 몬스터의 콜라이더입니다
	
	protected NewEnemyController enemyCtrl;
	
	// 타격 이펙트를 재생하는 이펙트 매니저입니다
	protected EffectManager_old _effManager;
	
	/// <summary>
	/// Stage manager that supplies the player attack values, the pet ids and the HP display call.
	/// </summary>
	protected NewStageGM newStageGM;
	
	/// <summary>
	/// Parent component whose defense value is read once in Start.
	/// </summary>
	protected NewEnemyMain newEnemyMain;
	
	/// <summary>
	/// Player whose hp, hpMax and damage text are changed by the healing bullet branches.
	/// </summary>
	protected NewPlayerController playerCtrl;
	
	// NewStageGM으로 부터 받는 플레이어 공격력치
	protected int _playerAckN;
	/// <summary>
	/// Skill attack values one to four, each run through the same formula in Start into
	/// _enemyDamage slots 1 to 4.
	/// </summary>
	protected int _playerAckS1;
	protected int _playerAckS2;
	protected int _playerAckS3;
	protected int _playerAckS4;
	
	// 몬스터의 방어력치
	protected int _enemyDef;
	
	
	// 몬스터가 입는 데미지
	protected int[] _enemyDamage = new int[5];

	/// <summary>
	/// Awake only gathers references. The stat reads wait for Start, which runs after the Awake
	/// calls of the objects loaded with the scene.
	/// </summary>
	void Awake()
	{
		// If no object has the tag, this line throws. If the tagged object lacks the component,
		// the field stays null until its first use.
		_effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<EffectManager_old>();
		// GetComponentInParent searches this object and then upward, so this collider must sit on
		// or under the object carrying NewEnemyController and NewEnemyMain.
		enemyCtrl = GetComponentInParent<NewEnemyController>();
		
		newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
		
		newEnemyMain = GetComponentInParent<NewEnemyMain>();
		
		// 플레이어 체력 회복에 필요함
		playerCtrl = GameObject.FindGameObjectWithTag("Player").GetComponent<NewPlayerController>();
	}
	
	/// <summary>
	/// Damage is fixed here once, so attack or defense values changed after Start do not reach the
	/// stored slots.
	/// </summary>
	void Start()
	{
		// These are copied into plain ints, so the stage manager's values must already be set when
		// this Start runs.
		_playerAckN = newStageGM.char_att_n;
		_playerAckS1 = newStageGM.char_att_s1;
		_playerAckS2 = newStageGM.char_att_s2;
		_playerAckS3 = newStageGM.char_att_s3;
		_playerAckS4 = newStageGM.char_att_s4;
		
		// 몬스터의 방어력치
		_enemyDef = newEnemyMain.enemyDefenseNum;
		
		// Slot 0 is the normal attack, used by PlayerArm, PlayerBullet and pet id 1. At or below
		// defense, damage is attack / 8 with integer division. For example, attack 40 against
		// defense 60 gives 5, and any attack below 8 gives 0.
		if(_playerAckN <= _enemyDef){
			_enemyDamage[0] = _playerAckN / 8;			
		}else{
			// Above defense, half the surplus is added to the same eighth. For example, attack 100
			// against defense 60 gives (100 - 60) / 2 + 100 / 8 = 20 + 12 = 32. Both divisions
			// truncate, so this is never below attack / 8.
			_enemyDamage[0] = (_playerAckN - _enemyDef) / 2 + _playerAckN / 8;						
		}
		
		// Slot 1 is used by PlayerArm1, PlayerBullet1 and pet id 2.
		if(_playerAckS1 <= _enemyDef){
			_enemyDamage[1] = _playerAckS1 / 8;			
		}else{
			_enemyDamage[1] = (_playerAckS1 - _enemyDef) / 2 + _playerAckS1 / 8;						
		}
		
		// Slot 2 is used by PlayerArm2, PlayerBullet2, Player02_01_02_Bullet and pet id 3.
		if(_playerAckS2 <= _enemyDef){
			_enemyDamage[2] = _playerAckS2 / 8;			
		}else{
			_enemyDamage[2] = (_playerAckS2 - _enemyDef) / 2 + _playerAckS2 / 8;						
		}
		
		// Slot 3 is used by PlayerArm3, PlayerBullet3, the three S3 bullet tags and pet id 4.
		if(_playerAckS3 <= _enemyDef){
			_enemyDamage[3] = _playerAckS3 / 8;			
		}else{
			_enemyDamage[3] = (_playerAckS3 - _enemyDef) / 2 + _playerAckS3 / 8;						
		}
		
		// Slot 4 is used by PlayerArm4, both Player03 S4 tags, PlayerBullet4 and the non-S3
		// Player01 bullets.
		if(_playerAckS4 <= _enemyDef){
			_enemyDamage[4] = _playerAckS4 / 8;			
		}else{
			_enemyDamage[4] = (_playerAckS4 - _enemyDef) / 2 + _playerAckS4 / 8;						
		}
	}
	
	
	// 적 타격 이펙트별 소리재생
	private void MonsterHitEffectSound(int _effectSound)
	{
		// Values 1 to 12 each play one sound, and any other value plays nothing. Melee branches
		// pass 6 to 12, and bullet and pet branches pass 1 to 5.
		switch(_effectSound)
		{
			case 1: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_01.Play(); break;
			case 2: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_02.Play(); break;
			case 3: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_03.Play(); break;
			case 4: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_04.Play(); break;
			case 5: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_05.Play(); break;
			case 6: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_06.Play(); break;
			case 7: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_07.Play(); break;
			case 8: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_08.Play(); break;
			case 9: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_09.Play(); break;
			case 10: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_10.Play(); break;
			case 11: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_11.Play(); break;
			case 12: PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_12.Play(); break;
			
			default: break;
		}
	}

	
	/// <summary>
	/// Exit, stay and enter share the same push. A MoveStopCollider1 moves the enemy one unit
	/// toward positive local x, and a MoveStopCollider2 moves it one unit toward negative local x.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "MoveStopCollider1")
		{
			// The push moves the enemy controller's transform, so the whole enemy shifts, not just
			// this collider object.
			enemyCtrl.transform.localPosition = new Vector3(enemyCtrl.transform.localPosition.x + 1, enemyCtrl.transform.localPosition.y, enemyCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			enemyCtrl.transform.localPosition = new Vector3(enemyCtrl.transform.localPosition.x - 1, enemyCtrl.transform.localPosition.y, enemyCtrl.transform.localPosition.z);
		}
		
	}	
	
	/// <summary>
	/// Stay is called on each physics step while the colliders overlap, so the one-unit push
	/// repeats until they separate. Exit then adds one last unit.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag == "MoveStopCollider1")
		{
			enemyCtrl.transform.localPosition = new Vector3(enemyCtrl.transform.localPosition.x + 1, enemyCtrl.transform.localPosition.y, enemyCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			enemyCtrl.transform.localPosition = new Vector3(enemyCtrl.transform.localPosition.x - 1, enemyCtrl.transform.localPosition.y, enemyCtrl.transform.localPosition.z);
		}
		
	}
	
	/// <summary>
	/// The stop collider check is a separate if, so a stop collider still reaches the attack chain
	/// below. The attack chain is one else-if chain: only the first matching tag applies, and a tag
	/// matching none of them does nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag == "MoveStopCollider1")
		{
			enemyCtrl.transform.localPosition = new Vector3(enemyCtrl.transform.localPosition.x + 1, enemyCtrl.transform.localPosition.y, enemyCtrl.transform.localPosition.z);
		}
		else if(other.tag == "MoveStopCollider2")
		{
			enemyCtrl.transform.localPosition = new Vector3(enemyCtrl.transform.localPosition.x - 1, enemyCtrl.transform.localPosition.y, enemyCtrl.transform.localPosition.z);
		}
		
		// Every player attack branch keeps one order: hit effect 3 at this collider, an optional
		// sideways step and launch, a random sound, damage from one stored slot, then an optional
		// heal and zoom.
		if(other.tag == "PlayerArm")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			// Random.Range with ints excludes the upper bound, so this picks sound 6 to 12.
			MonsterHitEffectSound(Random.Range(6,13));			
			
			// Every call to ActionDamage in this class passes false for both flags.
			enemyCtrl.ActionDamage(_enemyDamage[0], false, false);	
		}
		else if(other.tag == "PlayerArm1")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			// The sign of the attacker's x scale sets the step direction. A positive sign moves
			// the enemy +1 in world x, and zero or a negative sign moves it -1.
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			// Assigning velocity replaces the current motion. Horizontal speed drops to zero, and
			// the enemy is sent straight up at 25 units per second.
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			
			MonsterHitEffectSound(Random.Range(6,13));			
			
			enemyCtrl.ActionDamage(_enemyDamage[1], false, false);			
			
		}
		else if(other.tag == "PlayerArm2")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			MonsterHitEffectSound(Random.Range(6,13));			
			
			enemyCtrl.ActionDamage(_enemyDamage[2], false, false);			
		}
		else if(other.tag == "PlayerArm3")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			MonsterHitEffectSound(Random.Range(6,13));			
			
			enemyCtrl.ActionDamage(_enemyDamage[3], false, false);	
			
			// 일정확률로 카메라 줌인아웃효과 추가
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "PlayerArm4")
		{
			_effManager.EffectSelect(3, this.gameObject);
			// This is the same sideways step as PlayerArm1, but with a stronger launch of 30 and a
			// zoom on every hit.
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(6,13));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);		
			
			// Called without an argument, the zoom always runs, unlike the one-in-three chance
			// used by the slot 3 branches.
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player03_02_S4_Arm")
		{
			// This tag gets the same slot 4 damage, step, launch and zoom as PlayerArm4.
			_effManager.EffectSelect(3, this.gameObject);

			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(6,13));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);		
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player03_10_S4_Body")
		{
			_effManager.EffectSelect(3, this.gameObject);

			// Here the launch is set before the sideways step. Both happen in the same call, so
			// the order does not change the outcome.
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;

			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(6,13));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);		
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "PlayerBullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			// Range(1,6) yields sounds 1 to 5, the set every bullet branch draws from.
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[0], false, false);						
		}
		else if(other.tag == "PlayerBullet1")
		{
			_effManager.EffectSelect(3, this.gameObject);

			// This is a sideways step only. Unlike PlayerArm1, no launch velocity is set, so the
			// enemy keeps its current motion.
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[1], false, false);	
		}
		else if(other.tag == "PlayerBullet2")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[2], false, false);			
		}
		else if(other.tag == "PlayerBullet3")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[3], false, false);			
			
			// 일정확률로 카메라 줌인아웃 효과 추가
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "PlayerBullet4")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				// PlayerBullet4 and several skill bullets step two units instead of one.
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);	
			
			// 카메라 줌인아웃 효과를 작동함
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_02_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);

			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);			
			
			// 카메라 줌인아웃 효과를 작동함
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_03_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);

			if(other.transform.localScale.x > 0){
				// This bullet steps only half a unit and sets no velocity.
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 0.5f, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 0.5f, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);	
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_04_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);
			
			// The heal is 3% of slot 4 damage, truncated to int. For example, 32 damage gives
			// 0.96, so 0. Damage must reach 34 (1.02) before one point is healed.
			playerCtrl.playerDMGText.Add((int)(_enemyDamage[4] * 0.03f), Color.green, 0);
			
			// Clamping to 0..hpMax keeps a heal from lifting hp past hpMax. HPDisplay right after
			// refreshes the readout with the new value.
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_enemyDamage[4] * 0.03f), 0 , playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_05_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);
			
			// The heal here is 5%: 32 damage gives 1.6, so 1. The same cast expression feeds both
			// the text and hp, so the two agree.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.05f)).ToString(), Color.green, 0);
			
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_enemyDamage[4] * 0.05f), 0 , playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_06_S3_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[3], false, false);			
			
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "Player01_06_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			// The launch here is only 10, weaker than the other two-unit bullets.
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 10;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);			
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_07_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 0.5f, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 0.5f, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);
			
			// The heal here is 7%: 32 damage gives 2.24, so 2.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.07f)).ToString(), Color.green, 0);
			
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_enemyDamage[4] * 0.07f), 0 , playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_08_S3_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[3], false, false);			
			
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "Player01_08_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);		
			
			// The heal here is 10%: 32 damage gives 3.2, so 3.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.1f)).ToString(), Color.green, 0);
			
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_enemyDamage[4] * 0.1f), 0 , playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_09_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 1, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);		
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player01_10_S3_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 2, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[3], false, false);
			
			// This heal is worked from _enemyDamage[3], the same slot as the damage applied
			// above.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[3] * 0.05f)).ToString(), Color.green, 0);
			
			// The heal here is 5% of slot 3: a slot 3 value of 20 gives exactly 1.
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_enemyDamage[3] * 0.05f), 0 , playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn(true);
		}
		else if(other.tag == "Player01_10_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			if(other.transform.localScale.x > 0){
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x + 0.5f, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);				
			}else{
				enemyCtrl.transform.position = new Vector3(enemyCtrl.transform.position.x - 0.5f, enemyCtrl.transform.position.y, enemyCtrl.transform.position.z);
			}
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[4], false, false);
			
			// The heal is the same 10% of slot 4 as Player01_08_Bullet, but this bullet only steps
			// half a unit and sets no launch.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.1f)).ToString(), Color.green, 0);
			
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + (int)(_enemyDamage[4] * 0.1f), 0 , playerCtrl.hpMax);
			newStageGM.HPDisplay(playerCtrl.hp, playerCtrl.hpMax);
			
			EnemyHitZoomIn();
		}
		else if(other.tag == "Player02_01_02_Bullet")
		{
			_effManager.EffectSelect(3, this.gameObject);
			
			// This is a launch of 25 with no sideways step, using slot 2 damage.
			enemyCtrl.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
			
			MonsterHitEffectSound(Random.Range(1,6));			
			
			enemyCtrl.ActionDamage(_enemyDamage[2], false, false);		
		}
		else if(other.name == "DeathCollider")
		{
			// This matches by object name, not tag, and is reached only if the tag matched none of
			// the branches above. It calls Dead with no effect, sound or damage.
			enemyCtrl.Dead(false);
		}
		else if(other.tag == "PetBullet")
		{
			// All three pet id fields are checked for 1, then 2, 3 and 4 in turn, so the lowest
			// matching id wins. For example, pets holding ids 1 and 4 give effect 7 with slot 0
			// damage. If no field holds 1 to 4, no effect or damage is applied.
			if((newStageGM.pet_func_id.Equals(1)) || (newStageGM.pet_func_id2.Equals(1)) || (newStageGM.pet_func_id3.Equals(1)))
			{
				_effManager.EffectSelect(7, this.gameObject);
				
				enemyCtrl.ActionDamage(_enemyDamage[0], false, false);
			}
			else if((newStageGM.pet_func_id.Equals(2)) || (newStageGM.pet_func_id2.Equals(2)) || (newStageGM.pet_func_id3.Equals(2)))
			{
				_effManager.EffectSelect(8, this.gameObject);
				
				enemyCtrl.ActionDamage(_enemyDamage[1], false, false);
			}
			else if((newStageGM.pet_func_id.Equals(3)) || (newStageGM.pet_func_id2.Equals(3)) || (newStageGM.pet_func_id3.Equals(3)))
			{
				_effManager.EffectSelect(9, this.gameObject);
				
				enemyCtrl.ActionDamage(_enemyDamage[2], false, false);
			}
			else if((newStageGM.pet_func_id.Equals(4)) || (newStageGM.pet_func_id2.Equals(4)) || (newStageGM.pet_func_id3.Equals(4)))
			{
				_effManager.EffectSelect(10, this.gameObject);
				
				enemyCtrl.ActionDamage(_enemyDamage[3], false, false);
			}
			
			// This runs after the pet id chain, so the sound plays even when no pet id matched.
			MonsterHitEffectSound(Random.Range(1,6));			
			
		}
	}
	
	// 적을 때릴때 줌인아웃효과 발생
	private void EnemyHitZoomIn(bool _isRandom = false)
	{
		// Random.Range(1,4) returns 1, 2 or 3, so the random form zooms on about one call in
		// three.
		if(_isRandom)
		{
		  	if(Random.Range(1,4) == 1)
			{
				// Camera.main needs a camera tagged MainCamera that carries NewCameraFollow. Both
				// call sites pass the same two values.
				Camera.main.GetComponent<NewCameraFollow>().AddCameraSize(-0.01f, -0.3f);
			}
		}
		else
		{
			Camera.main.GetComponent<NewCameraFollow>().AddCameraSize(-0.01f, -0.3f);
		}
	}
}
