/*
 * Reacts to player attacks touching an enemy body. Each known arm, bullet or skill tag plays a
 * random hit sound and spawns effect 3 on the enemy. Some tags also launch the enemy upward, shove
 * it sideways or heal the player by a share of a precomputed damage value. Start fills that damage
 * table from fixed attack and defense numbers and finds the player, while Awake finds the effect
 * manager, so both tagged objects must exist when the scene starts. Touching a StartWall or
 * EndWall removes the enemy.
 */
using UnityEngine;



public class NewEnemyBodyCollider_Book : MonoBehaviour {
	

	protected EffectManager_old _effManager;
	/// <summary>
	/// Damage per attack tier: index 0 is the normal attack and 1 to 4 are the four skills; Start
	/// fills it.
	/// </summary>
	protected int[] _enemyDamage = new int[5];
	


	/// <summary>
	/// Set only in Start; nothing else in this class changes them.
	/// </summary>
	protected int _playerAckN, _playerAckS1, _playerAckS2, _playerAckS3, _playerAckS4, _enemyDef;
	
	

	/// <summary>
	/// Found once in Start; the heal branches read and write its hp, hpMax and playerDMGText.
	/// </summary>
	protected NewPlayerController_Book playerCtrl;

	void Awake () {
		_effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<EffectManager_old>();
	
	}
	
	void Start () {
		// GetComponent is called straight on the lookup result, so a scene with no object tagged
		// Player throws here.
		playerCtrl = GameObject.FindGameObjectWithTag("Player").GetComponent<NewPlayerController_Book>();
		
		// Because these are constants, the damage table below comes out the same for every enemy.
		_playerAckN = 50;
		_playerAckS1 = 100;
		_playerAckS2 = 200;
		_playerAckS3 = 300;
		_playerAckS4 = 500;
		_enemyDef = 100;
		
		
		// Attacks no stronger than defense deal one eighth, rounded down by integer division: 50/8
		// = 6 for the normal attack and 100/8 = 12 for skill 1.
		if (_playerAckN <= _enemyDef){
			_enemyDamage[0] = _playerAckN /8;
		}
		else{
			// Stronger attacks add half the excess over defense to the eighth: skill 2 gives 100/2
			// + 200/8 = 75, skill 3 gives 100 + 37 = 137, and skill 4 gives 200 + 62 = 262.
			_enemyDamage[0] = (_playerAckN - _enemyDef) / 2 + (_playerAckN /  8);
		}
		
		
		if (_playerAckS1 <= _enemyDef){
			_enemyDamage[1] = _playerAckS1 /8;
		}
		else{
			_enemyDamage[1] = (_playerAckS1 - _enemyDef) / 2 + (_playerAckS1 / 8);
		}
		
		if (_playerAckS2 <= _enemyDef){
			_enemyDamage[2] = _playerAckS2 /8;
		}
		else{
			_enemyDamage[2] = (_playerAckS2 - _enemyDef) / 2 + (_playerAckS2 /  8);		
		}
		
		if (_playerAckS3 <= _enemyDef){
			_enemyDamage[3] = _playerAckS3 /8;
		}
		else{
			_enemyDamage[3] = (_playerAckS3 - _enemyDef) / 2 + (_playerAckS3 /  8);		
		}
		
		if (_playerAckS4 <= _enemyDef){
			_enemyDamage[4] = _playerAckS4 /8;
		}
		else{
			_enemyDamage[4] = (_playerAckS4 - _enemyDef) / 2 + (_playerAckS4 /  8);	
		}
	}

	/// <summary>
	/// Plays one of twelve attack sounds by number; any value outside 1 to 12 plays nothing.
	/// </summary>
	void MonsterHitEffectSound(int _effectSound) {
		switch (_effectSound) {
			case 1:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_01.Play ();
				break;
			
			case 2:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_02.Play ();
				break;
			
			case 3:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_03.Play ();
				break;
			
			case 4:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_04.Play ();
				break;
			
			case 5:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_05.Play ();
				break;

			case 6:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_06.Play ();
				break;
			
			case 7:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_07.Play ();
				break;
			
			case 8:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_08.Play ();
				break;
			
			case 9:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_09.Play ();
				break;
			
			case 10:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_10.Play ();
				break;

			case 11:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_11.Play ();
				break;
			
			case 12:
				PeltaTixSound.instance.CSE_COMM_ATK_EFFECT_12.Play ();
				break;
		
		}
	}

	/// <summary>
	/// The chain is checked in order and only the first matching tag runs; an unlisted tag does
	/// nothing.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "PlayerArm"){
			// Random.Range with integers excludes its upper bound, so melee hits pick sounds 6 to
			// 12.
			MonsterHitEffectSound(Random.Range(6,13));
			// Every hit branch passes 3 to EffectSelect, with this enemy as the object.
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerArm1"){
			MonsterHitEffectSound(Random.Range(6,13));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerArm2"){
			MonsterHitEffectSound(Random.Range(6,13));
			_effManager.EffectSelect(3, gameObject);
	
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerArm3"){
			MonsterHitEffectSound(Random.Range(6,13));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerArm4"){
			MonsterHitEffectSound(Random.Range(6,13));
			_effManager.EffectSelect(3, gameObject);
			// The fourth arm tag passes false to EnemyHitZoomIn, where the lower arm tags pass
			// true.
			EnemyHitZoomIn(false);
		}

		else if (other.tag == "Player03_02_S4_Arm"){
			// Setting the whole velocity makes it (0, 30), which also zeroes any sideways motion
			// of the enemy.
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			MonsterHitEffectSound(Random.Range(6,13));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player03_10_S4_Body"){
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			// The sign of the attack's x scale picks the shove side: positive moves the enemy one
			// unit right, while zero or negative moves it one unit left.
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}	
		
			MonsterHitEffectSound(Random.Range(6,13));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}
		
		

		else if (other.tag == "PlayerBullet"){
			// Ranged hits pick sounds 1 to 5, because the upper bound 6 is excluded.
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerBullet1"){
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
		
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerBullet2"){
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerBullet3"){
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}

		else if (other.tag == "PlayerBullet4"){
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}

		
		else if (other.tag == "Player01_02_Bullet"){
			// Launches the enemy upward and shoves it one unit away along the bullet's facing.
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}	
	
			
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_03_Bullet"){

			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_04_Bullet"){

			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			// Shows (int)(262 * 0.03) = 7 in green but leaves the player's hp unchanged.
			playerCtrl.playerDMGText.Add((int)(_enemyDamage[4] * 0.03f), Color.green, 0.0f);
			EnemyHitZoomIn(false);
		}

		else if (other.tag == "Player01_05_Bullet"){
			// Same launch and shove as Player01_02_Bullet, plus a heal.
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}
		
			
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			// Heals the player by (int)(262 * 0.05) = 13, shown as green text; Mathf.Clamp keeps
			// hp between 0 and hpMax, so full hp stays at hpMax.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.05f)).ToString(), Color.green, 0.0f);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + ((int)(_enemyDamage[4] * 0.05f)), 0, playerCtrl.hpMax);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_06_S3_Bullet"){
			// This skill launches faster, at 40, and shoves two units instead of one.
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 40;
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 2.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 2.0f, this.transform.position.y,this.transform.position.z);
			}
		

			
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
		
			EnemyHitZoomIn(true);
		}
		
		else if (other.tag == "Player01_06_Bullet"){
			// A lighter launch of 10 with the usual one-unit shove.
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 10;

			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}
			
			
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_07_Bullet"){

			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			// Heals 7 percent of skill 4 damage: (int)(262 * 0.07) = 18.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.07f)).ToString(), Color.green, 0.0f);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + ((int)(_enemyDamage[4] * 0.07f)), 0, playerCtrl.hpMax);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_08_S3_Bullet"){
	
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}
		
		else if (other.tag == "Player01_08_Bullet"){
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}	
		

			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			// Heals (int)(262 * 0.1) = 26, clamped to hpMax.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.1f)).ToString(), Color.green, 0.0f);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + ((int)(_enemyDamage[4] * 0.1f)), 0, playerCtrl.hpMax);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_09_Bullet"){
			
			// Shoves sideways without any launch.
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}	

			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player01_10_S3_Bullet"){
			// Launches and shoves like the other launch tags, but passes true to EnemyHitZoomIn
			// while also healing.
			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 30;
			if (other.transform.localScale.x > 0){
				this.transform.position = new Vector3(this.transform.position.x + 1.0f, this.transform.position.y,this.transform.position.z);
			}
			else{
				this.transform.position = new Vector3(this.transform.position.x - 1.0f, this.transform.position.y,this.transform.position.z);
			}	
	
			
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
		
			// Heals from the skill 3 entry instead: (int)(137 * 0.05) = 6.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[3] * 0.05f)).ToString(), Color.green, 0.0f);
			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + ((int)(_enemyDamage[3] * 0.05f)), 0, playerCtrl.hpMax);
			EnemyHitZoomIn(true);
		}
		
		else if (other.tag == "Player01_10_Bullet"){

			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			// Heals 26, the same tenth of skill 4 damage as Player01_08_Bullet, with no launch or
			// shove.
			playerCtrl.playerDMGText.Add(((int)(_enemyDamage[4] * 0.1f)).ToString(), Color.green, 0.0f);

			playerCtrl.hp = Mathf.Clamp(playerCtrl.hp + ((int)(_enemyDamage[4] * 0.1f)), 0, playerCtrl.hpMax);
			EnemyHitZoomIn(false);
		}
		
		else if (other.tag == "Player02_01_02_Bullet"){
 			// Launches at 25 with no sideways shove.
 			gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.up * 25;
 			
			MonsterHitEffectSound(Random.Range(1,6));
			_effManager.EffectSelect(3, gameObject);
			EnemyHitZoomIn(true);
		}
		
		else if (other.tag == "StartWall" || other.tag == "EndWall"){
			// Touching either stage boundary removes this enemy object.
			Destroy(this.gameObject);
		}

		

	}


	void EnemyHitZoomIn(bool _isRandom = false){
	}



}
