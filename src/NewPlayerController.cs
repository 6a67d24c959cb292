/*
 * Drives the player character on top of its base character controller. Input calls such as
 * ActionMove, ActionJump, ActionAttack and the skill and item actions set speedVx or fire Animator
 * triggers. FixedUpdateCharacter then applies facing and friction on each physics step unless an
 * attack, hit or death state is playing. Combo attacks pass through EnebleAttackInput,
 * ActionAttack and SetNextAttack, which share two flags. ActionDamage applies pet damage
 * reduction, a battle-mode critical roll and SetHP, and on death hands control to NewStageGM
 * through Dead and a delayed GameOver. Awake must run before PlayerStart, which fills HP from
 * NewStageGM.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using DG.Tweening;

public class NewPlayerController : NewBaseCharacterController
{

	/// <summary>
	/// These full-path hashes are compared with fullPathHash on layer 0, so the "Base Layer."
	/// prefix and the state names must match the Animator exactly, or the state checks below never
	/// match.
	/// </summary>
	public static readonly int ANISTS_Idle = Animator.StringToHash ("Base Layer.Player_Idle");
	public static readonly int ANISTS_Run = Animator.StringToHash("Base Layer.Player_Run");
	public static readonly int ANISTS_Jump = Animator.StringToHash ("Base Layer.Player_Jump");
	public static readonly int ANISTS_Hit01 = Animator.StringToHash ("Base Layer.Player_Hit01");
	public static readonly int ANISTS_Hit02 = Animator.StringToHash("Base Layer.Player_Hit02");
	public static readonly int ANISTS_Dead = Animator.StringToHash("Base Layer.Player_Dead");
	public static readonly int ANISTS_N_ATK = Animator.StringToHash("Base Layer.Player_N_ATK");
	public static readonly int ANISTS_S1_ATK = Animator.StringToHash("Base Layer.Player_S1_ATK");
	public static readonly int ANISTS_S2_ATK = Animator.StringToHash("Base Layer.Player_S2_ATK");
	public static readonly int ANISTS_S3_ATK = Animator.StringToHash("Base Layer.Player_S3_ATK");
	public static readonly int ANISTS_S4_ATK = Animator.StringToHash("Base Layer.Player_S4_ATK");

	//공격력 기본 설정. HP는 NewStageGM 단계에서 수정.
	[Range (0.1f, 100.0f)]
	public float initSpeed = 12.0f;

	public int initAttackDamage = 20;

	public int s1AttackDamage = 30;
	public int s2AttackDamage = 50;
	public int s3AttackDamage = 100;
	public int s4AttackDamage = 200;

	[System.NonSerialized]
	public Vector3 enemyActiveZonePointA;

	[System.NonSerialized]
	public Vector3 enemyActiveZonePointB;

	[System.NonSerialized]
	public float groundY;
	
	/// <summary>
	/// ActionItem indexes these prefabs by item number minus one, so items 1 to 4 use entries 0 to
	/// 3. Entry 0 is also the heart effect in PetFuncHPReturn.
	/// </summary>
	public GameObject[] itemObjectList;
	public GameObject PlayerHUDText;
	public HUDText playerDMGText;
	private EffectManager_old effectManager;

	//입력. atkInputEnabled로 입력가능시점 확인/ atkInputNow 에서 입력실행/ 두 값 초기화는 전부 입력가능 부분에서.
	private volatile bool atkInputEnabled = false;
	private volatile bool atkInputNow = false;

	/// <summary>
	/// This multiplier is applied to speedVx on each physics step while breakEnabled is set, so 12
	/// becomes 9.6 and then 7.68.
	/// </summary>
	private float groundFriction = 0.8f;
	/// <summary>
	/// The flag is cleared while a move input is held and set again on zero input or a turn, so
	/// friction only acts when the player is not steering.
	/// </summary>
	private bool breakEnabled = true;

	/// <summary>
	/// These hold the critical state and multiplier of the most recent hit taken, and each
	/// ActionDamage call overwrites them.
	/// </summary>
	private bool _isCritical;
	private float _criticalNum;

	private NewStageGM newStageGM;

	/// <summary>
	/// Each getter runs a tag search on every call. With no object tagged Player, GetGameObject
	/// returns null and the other three throw NullReferenceException.
	/// </summary>
	public static GameObject GetGameObject() {
		return GameObject.FindGameObjectWithTag("Player");
	}

	public static Transform GetTranform() {
		return GameObject.FindGameObjectWithTag ("Player").transform;
	}

	public static NewPlayerController GetController() {
		return GameObject.FindGameObjectWithTag ("Player").GetComponent<NewPlayerController> ();
	}

	public static Animator GetAnimator() {
		return GameObject.FindGameObjectWithTag ("Player").GetComponent<Animator> ();
	}

	/// <summary>
	/// The base Awake runs first. Then this looks up NewStageGM, spawns the floating damage text
	/// under the HUD root, and reads the enemy active zone before switching that collider's object
	/// off.
	/// </summary>
	protected override void Awake() {
		base.Awake ();

		newStageGM = GameObject.FindGameObjectWithTag ("GameController").GetComponent<NewStageGM>();

		GameObject createEffect = NGUITools.AddChild(HUDRoot.go, PlayerHUDText);
		createEffect.name = "PlayerHUDText";
		playerDMGText = createEffect.GetComponentInChildren<HUDText>();

		// The HUD text follows the child named HUDTarget, so heal and damage numbers stay over the
		// player.
		UIFollowTarget followTarget = createEffect.AddComponent<UIFollowTarget> ();
		followTarget.target = transform.FindChild ("HUDTarget").transform;

		BoxCollider2D enemyActiveZoneCollider = this.transform.Find ("Collider_EnemyActiveZone").GetComponent<BoxCollider2D> ();
		// The corners come from the collider's offset and size in its own local space, not world
		// space, with z left at 0. Offset (0, 1) and size (10, 4) give A (-5, -1) and B (5, 3).
		enemyActiveZonePointA = new Vector3 (enemyActiveZoneCollider.offset.x - enemyActiveZoneCollider.size.x / 2, enemyActiveZoneCollider.offset.y - enemyActiveZoneCollider.size.y / 2 );
		enemyActiveZonePointB = new Vector3 (enemyActiveZoneCollider.offset.x + enemyActiveZoneCollider.size.x / 2, enemyActiveZoneCollider.offset.y + enemyActiveZoneCollider.size.y / 2 );
		// Deactivating the object after reading it stops the zone from colliding, while its bounds
		// stay available through the two fields.
		enemyActiveZoneCollider.transform.gameObject.SetActive (false);
	}

	/// <summary>
	/// Resets HP to the stage's initial maximum and speed to initSpeed, and pushes both HP values
	/// to the display through SetHP.
	/// </summary>
	public void PlayerStart()
	{
		hpMax = (int)NewStageGM.initHpMax;
		hp = hpMax;
		speed = initSpeed;
		SetHP (hp, hpMax);
	}

	protected override void Start() {
		effectManager = FindObjectOfType<EffectManager_old> ();

	}

	protected override void FixedUpdateCharacter() {

		// Only layer 0 is checked. Any of these states freezes horizontal movement and also skips
		// the facing and friction steps below.
		AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo (0);

		if ( animatorStateInfo.fullPathHash == ANISTS_N_ATK 
			|| animatorStateInfo.fullPathHash == ANISTS_S1_ATK
			|| animatorStateInfo.fullPathHash == ANISTS_S2_ATK
			|| animatorStateInfo.fullPathHash == ANISTS_S3_ATK
			|| animatorStateInfo.fullPathHash == ANISTS_S4_ATK
			|| animatorStateInfo.fullPathHash == ANISTS_Hit01
			|| animatorStateInfo.fullPathHash == ANISTS_Hit02
			|| animatorStateInfo.fullPathHash == ANISTS_Dead
		)
		{
			speedVx = 0;
			return;
		}

		// Facing is set by giving the x scale the sign of dir, which is plus or minus one.
		transform.localScale = new Vector3 (basScaleX * dir, transform.localScale.y, transform.localScale.z);

		//Rigidbody에 압력을 가하는 수준까지는 구현했으나, 마찰력등을 계산하여 물리엔진으로 구현하는것은 어려웠음. 임시 해결책.
		if (breakEnabled) {
			speedVx *= groundFriction;
		}


		//체공 시간에 x값 나오던 현상 수정.
		if (jumped && !grounded && this.groundCheck_OnMoveObject == null && breakEnabled) {
			// On the first airborne step after a jump, friction is switched off and speed is cut
			// once by ten percent. The player then keeps most of the momentum in the air instead
			// of losing 20 percent per step. Standing on a moving object skips this.
			breakEnabled = false;
			speedVx *= 0.90f;
		}

	}

	//공격 애니메이션 마지막에 넣어주는 코드.
	//마지막 공격 애니메이션의 특정 프레임에서 공격가능 함수로 연결하며, 이 시점부터 다음 공격 버튼 입력시 다음 콤보 이펙트 사용 가능.
	public void EnebleAttackInput() {
		// Opens the combo window. Outside Idle and Run, ActionAttack only records a press once
		// this flag is set.
		atkInputEnabled = true;
	}

	//공격 애니메이션 마지막에 넣어주는 코드.
	//마지막 공격 애니메이션의 가장 마지막 프레임에서 호출.
	//입력이 있었다면 지정한 애니메이션을 재생한다.
	public void SetNextAttack(string name){
		// This consumes a press recorded by ActionAttack. Without one nothing plays, and
		// atkInputEnabled is left as it is.
		if (atkInputNow) {
			atkInputNow = false;
			animator.Play (name);
		}
	}

	public void PlayerDeadStart(){

		// Slows the game to a fifth of normal speed until PlayerDeadEnd restores 1. Both methods
		// also toggle the touch panel through NewStageGM.
		newStageGM.TouchPanelOnOff (true);
		Time.timeScale = 0.2f;

	}

	public void PlayerDeadEnd(){

		newStageGM.TouchPanelOnOff (false);
		Time.timeScale = 1;

	}

	public override void ActionMove (float n)
	{
		if (activeSts == false) return;

		float oldDirection = dir;
		
		breakEnabled = false;

		// The absolute value is taken first, so the clamp yields 0 to 1. With the default
		// initSpeed, input -0.5 gives moveSpeed 0.5, dir -1 and speedVx 12 × 0.5 × -1 = -6.
		float moveSpeed = Mathf.Clamp (Mathf.Abs (n), -1, 1);
		
		if (grounded) {
			// The blend value is only updated on the ground, so it keeps its last value during a
			// jump.
			animator.SetFloat ("MoveSpeed", moveSpeed);
		}
		
		if (n != 0)
		{
			dir = Mathf.Sign(n);
			speedVx = initSpeed * moveSpeed * dir;
		}
		else
		{
			breakEnabled = true;
			// Zero input fires the Idle trigger on every call, and NewPlayerMain calls this every
			// physics step in manual play.
			animator.SetTrigger("Idle");
		}

		if (oldDirection != dir)
		{
			// A turn re-enables friction, so the speed set in this call is damped until the next
			// move call clears the flag.
			breakEnabled = true;
		}

	}

	public void ActionJump(){

		AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo (0);
		
		// Jumping works only from Idle or Run while grounded, so attacks, hits and a jump already
		// under way block it.
		if ( animatorStateInfo.fullPathHash == ANISTS_Idle 
			|| animatorStateInfo.fullPathHash == ANISTS_Run) {
			
			if (grounded) {
				jumped = true;
				animator.SetTrigger ("Jump");
				// Assigning the whole velocity zeroes its horizontal part and launches the player
				// straight up at 35 units per second.
				GetComponent<Rigidbody2D>().velocity = Vector2.up*35f;
			} 
		}
	}

	public void ActionJumpAfter() {
		// This clears the flag that FixedUpdateCharacter checks. Until it is cleared, the airborne
		// friction change can apply.
		jumped = false;
	}

	public void ActionAttack(){

		AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo (0);


		// From Idle or Run, a press starts the first normal attack directly. In any other state it
		// only counts while the combo window is open, and a press outside the window is lost.
		if ( animatorStateInfo.fullPathHash == ANISTS_Idle 
			|| animatorStateInfo.fullPathHash == ANISTS_Run ){
			animator.SetTrigger ("N_ATK");

		} 
		//위가 아니라면, 공격가능 변수가 참일때 입력 신호 보냄.
		else if (atkInputEnabled) {
			atkInputEnabled = false;
			atkInputNow = true;
		}
	}

	public void ActionSkillAttack01(){
		// The skill triggers fire without any state check, so whether they take effect depends on
		// the Animator transitions.
		animator.SetTrigger ("S1_ATK");
	}
	
	public void ActionSkillAttack02(){
		animator.SetTrigger ("S2_ATK");
	}
	
	public void ActionSkillAttack03(){
		animator.SetTrigger ("S3_ATK");
	}
	
	public void ActionSkillAttack04(){
		animator.SetTrigger ("S4_ATK");
	}

	/// <summary>
	/// Heals for each of the three pet slots whose function id is 21 to 24, each adding its own
	/// percentage of hpMax. With hpMax 1000 and values 10 and 5, the heal is 100 + 50 = 150. The
	/// percentages are all taken from hpMax, so they add rather than compound.
	/// </summary>
	public void PetFuncHPReturn(){

		if( activeSts == false )
			return;

		Transform actionTarget = transform;

		GameObject item_heart;

		// The heart effect spawns and HPDisplay runs even when no healing pet is equipped.
		item_heart = Instantiate (itemObjectList [0]) as GameObject;
		item_heart.transform.parent = transform;
		item_heart.transform.position = actionTarget.position + new Vector3 (0.0f, 2.50f, 0.0f);
		
		ObscuredInt _heal_value = 0;
		ObscuredInt[] _heal_value_count = { 0, 0, 0 };
		
		if( (int)newStageGM.pet_func_id >= 21 && (int)newStageGM.pet_func_id <= 24 )
		{
			_heal_value += 1;
			_heal_value_count[0] = 1;
		}
		
		if( (int)newStageGM.pet_func_id2 >= 21 && (int)newStageGM.pet_func_id2 <= 24 )
		{
			_heal_value += 1;
			_heal_value_count[1] = 1;
		}
		
		if( (int)newStageGM.pet_func_id3 >= 21 && (int)newStageGM.pet_func_id3 <= 24 )
		{
			_heal_value += 1;
			_heal_value_count[2] = 1;
		}
		
		ObscuredInt _after_heal_value = 0;
		
		if( (int)_heal_value > 0 )
		{
			
			if( _heal_value_count[0].Equals(1) )
			{
				// Each term is truncated on its own, so hpMax 250 at 5 percent adds 12, not 12.5.
				_after_heal_value += (int)( hpMax * ( System.Convert.ToSingle( newStageGM.pet_func_value ) / 100.0f ) );
			}
			
			if( _heal_value_count[1].Equals(1) )
			{
				_after_heal_value += (int)( hpMax * ( System.Convert.ToSingle( newStageGM.pet_func_value2 ) / 100.0f ) );
			}
			
			if( _heal_value_count[2].Equals(1) )
			{
				_after_heal_value += (int)( hpMax * ( System.Convert.ToSingle( newStageGM.pet_func_value3 ) / 100.0f ) );
			}
			
			playerDMGText.Add("체력회복 +" + _after_heal_value.ToString(), Color.green, 0f);

			// The result is clamped to hpMax, so a heal at full HP still shows the text but
			// changes nothing.
			hp = Mathf.Clamp(hp + (int)_after_heal_value, 0, hpMax);
		}

		newStageGM.HPDisplay (hp, hpMax);

	}

	/// <summary>
	/// Resets the Animator to Idle and then runs item 1 to 4. Any other number only fires the Idle
	/// trigger.
	/// </summary>
	public void ActionItem( int _item ){

		animator.SetTrigger ("Idle");

		switch( _item ){
		case 1:{
			//하이포션
			Transform actionTarget = transform;
			
			GameObject item_potion;
			
			item_potion = Instantiate (itemObjectList [_item - 1]) as GameObject;
			item_potion.transform.parent = transform;
			item_potion.transform.position = actionTarget.position + new Vector3 (0.0f, 2.50f, 0.0f);

			playerDMGText.Add("체력회복 +" + ((int)(hpMax * 0.3f)).ToString(), Color.green, 0f);
			// Heals 30 percent of hpMax, truncated, so hpMax 500 restores 150, capped at hpMax.
			hp = Mathf.Clamp(hp + (int)(hpMax * 0.3f), 0, hpMax);
				
			newStageGM.HPDisplay (hp, hpMax);

			break;
		}
		case 2:{
			//독보검
			Transform actionTarget = transform.Find("AttackPoint");

			GameObject item_sword;
			
			item_sword = Instantiate (itemObjectList [_item - 1], actionTarget.position, Quaternion.identity) as GameObject;

			// The copy takes the player's x scale, so it faces the same way as the player.
			item_sword.transform.localScale = new Vector3( transform.localScale.x, 
			                                              item_sword.transform.localScale.y, 
			                                              item_sword.transform.localScale.z);
			
			break;
		}
		case 3:{
			//검강
			Transform actionTarget = transform.Find("AttackPoint");
			
			GameObject item_sword;
			
			item_sword = Instantiate (itemObjectList [_item - 1], actionTarget.position, Quaternion.identity) as GameObject;

			item_sword.transform.localScale = new Vector3( transform.localScale.x, 
			                                              item_sword.transform.localScale.y, 
			                                              item_sword.transform.localScale.z);

			Transform actionTarget2 = transform.Find("AttackPoint");
			
			GameObject item_sword2;
			
			item_sword2 = Instantiate (itemObjectList [_item - 1], actionTarget2.position, Quaternion.identity) as GameObject;
			
			// Two copies spawn at AttackPoint, and the second is mirrored by the negated x scale,
			// so one faces each side.
			item_sword2.transform.localScale = new Vector3( transform.localScale.x * -1, 
			                                               item_sword2.transform.localScale.y, 
			                                               item_sword2.transform.localScale.z);
			
			break;
		}
		case 4:{
				//페어리 레인
				Transform actionTarget = transform.Find("AttackPoint2");
				
				GameObject item_fairyRain;
				
				item_fairyRain = Instantiate (itemObjectList [_item - 1], actionTarget.position, Quaternion.identity) as GameObject;
				
				// This effect uses a fixed 1.5 scale whatever way the player faces.
				item_fairyRain.transform.localScale = new Vector3( 1.5f, 1.5f, 1.5f );
				
				break;
			}
		}

	}

	IEnumerator EffectExcute(int _index){

		switch( _index ){
		case 0 :{
			effectManager.EffectSelect( _index , gameObject );

			break;
		}
		case 1:{
			break;
		}
		}
		yield return 0;
	}

	public void ActionDamage(int damage)
	{
		if( activeSts == false )
			return;
		
		// Under super armor the hit still deals damage but skips the stagger. Otherwise movement
		// stops and the Rigidbody2D gravity scale is set back to the gravityScale field.
		if (superArmor)
		{
			animator.SetTrigger("SuperArmor");
		}
		else
		{
			animator.SetTrigger ("Hit02");
			
			speedVx = 0;
			
			GetComponent<Rigidbody2D> ().gravityScale = gravityScale;
			
		}

		ObscuredInt _heal_value = 0;
		ObscuredInt[] _heal_value_count = { 0, 0, 0 };
		
		// Pet ids 17 to 20 reduce damage. The reductions run in order on the
		// already reduced value, so they compound. For example, 100 with 10 and 20 gives 90, then
		// 72, not 70. Each step truncates.
		if( (int)newStageGM.pet_func_id >= 17 && (int)newStageGM.pet_func_id <= 20 )
		{
			_heal_value += 1;
			_heal_value_count[0] = 1;
		}

		if( (int)newStageGM.pet_func_id2 >= 17 && (int)newStageGM.pet_func_id2 <= 20 )
		{
			_heal_value += 1;
			_heal_value_count[1] = 1;
		}

		if( (int)newStageGM.pet_func_id3 >= 17 && (int)newStageGM.pet_func_id3 <= 20 )
		{
			_heal_value += 1;
			_heal_value_count[2] = 1;
		}

		if( (int)_heal_value > 0 )
		{
			if( _heal_value_count[0].Equals(1) )
			{
				damage = damage - (int)( System.Convert.ToSingle( damage ) * ( System.Convert.ToSingle( newStageGM.pet_func_value ) / 100.0f ) );
			}

			if( _heal_value_count[1].Equals(1) )
			{
				damage = damage - (int)( System.Convert.ToSingle( damage ) * ( System.Convert.ToSingle( newStageGM.pet_func_value2 ) / 100.0f ) );
			}

			if( _heal_value_count[2].Equals(1) )
			{
				damage = damage - (int)( System.Convert.ToSingle( damage ) * ( System.Convert.ToSingle( newStageGM.pet_func_value3 ) / 100.0f ) );
			}
		}

		// This floor is applied after the reductions and before the critical roll, so every hit
		// costs at least 1 HP. A critical on 1 still gives 1 after truncation.
		if( damage <= 0 )
		{
			damage = 1;
		}

		if( GMNewItemSelect._pssModeName.ToString() == "battle" )
		{

			// The integer Range returns 1 to 100, and a roll below 91 minus the bonus is a normal
			// hit. A bonus of 0 gives a 10 percent critical chance, and a bonus of 15 gives 25
			// percent.
			if( UnityEngine.Random.Range(1,101) < 91 - NewStageGM._psiBattleCriticalValue )
			{
				_isCritical = false;
			} 
			else 
			{
				_isCritical = true;
			}

		} 
		else 
		{

			_isCritical = false;

		}


		//크리티컬 로직 위치 변경.
		//소수점을 포함한 곱셈은 곱하기 전에 일단 각 자료형에 맞게 변환 시켜 소수점을 없애야합니다. Ob 자료형도 마찬가지.
		if (_isCritical)
		{
			// The float Range includes both ends. With 1.7, a hit of 100 becomes 170 after
			// truncation.
			_criticalNum = UnityEngine.Random.Range(1.5f, 2.1f);

			damage = (int)( _criticalNum * damage);
			
			playerDMGText.Add((-1 * damage).ToString(), Color.red, 0f);
		}
		else
		{
			//일반 공격이라면 크리티컬 수치를 대입하지 않고 패스.
			playerDMGText.Add((-1 * damage).ToString(), Color.cyan, 0f);
		}



		// A true result from SetHP is treated as death, and the display already shows the new
		// value before Dead runs.
		if (SetHP (hp - damage, hpMax)) {
			if( (int)NewSaveData._psiVibration == 1 ){
				Handheld.Vibrate ();
			}

			Dead (true);
		} 

		// In battle mode the combo counter advances on every hit taken, including the fatal one.
		if( GMNewItemSelect._pssModeName.ToString() == "battle" )
		{
			newStageGM.BattleAddCombo();
		}
	}

	public override void Dead (bool gameOver)
	{
		// Returns early only when the player is inactive and the Animator already shows Dead.
		// Otherwise it runs the pet weapon cleanup and base Dead, sets HP to 0, and schedules
		// GameOver.
		AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo (0);
		
		if ( activeSts == false
			&& animatorStateInfo.fullPathHash == ANISTS_Dead)
			return;

		newStageGM.GameOverPetWeaponProcess ();

		base.Dead (gameOver);

		SetHP (0, hpMax);

		// Invoke counts scaled time, so while PlayerDeadStart holds timeScale at 0.2 the two
		// seconds stretch to ten.
		Invoke ("GameOver", 2.0f);

	}

	public void GameOver(){
		newStageGM.PlayerGameOver ();
	}
	
	public override bool SetHP(int _hp, int _hpMax)
	{
		// Only the upper bound is clamped here. The HUD shows the clamped value, and the base call
		// decides the returned flag.
		if (_hp > _hpMax) {
			_hp = _hpMax;
		}
		newStageGM.HPDisplay (_hp, _hpMax);
		return base.SetHP (_hp, _hpMax);
	}

	/// <summary>
	/// The three action sound methods map indices 0 to 8 to each class's jump, attack, skill, dead,
	/// hit and foot clips. An index with no case plays nothing.
	/// </summary>
	public void ArcherActionSound(int _actionIndex)
	{
		switch ( _actionIndex )
		{
		case  0: { PeltaTixSound.instance.CSE_CA_JUMP.Play(); break; }
		case  1: { PeltaTixSound.instance.CSE_CA_ATK_N.Play(); break; }
		case  2: { PeltaTixSound.instance.CSE_CA_ATK_S1.Play(); break; }
		case  3: { PeltaTixSound.instance.CSE_CA_ATK_S2.Play(); break; }
		case  4: { PeltaTixSound.instance.CSE_CA_ATK_S3.Play(); break; }
		case  5: { PeltaTixSound.instance.CSE_CA_ATK_S4.Play(); break; }
		case  6: { PeltaTixSound.instance.CSE_CA_DEAD.Play(); break; }
		case  7: { PeltaTixSound.instance.CSE_CA_HIT.Play(); break; }
		case  8: { PeltaTixSound.instance.CSE_CA_FOOT.Play(); break; }
		}
	}
	
	public void MagicActionSound(int _actionIndex)
	{
		switch ( _actionIndex )
		{
		case  0: { PeltaTixSound.instance.CSE_CM_JUMP.Play(); break; }
		case  1: { PeltaTixSound.instance.CSE_CM_ATK_N.Play(); break; }
		case  2: { PeltaTixSound.instance.CSE_CM_ATK_S1.Play(); break; }
		case  3: { PeltaTixSound.instance.CSE_CM_ATK_S2.Play(); break; }
		case  4: { PeltaTixSound.instance.CSE_CM_ATK_S3.Play(); break; }
		case  5: { PeltaTixSound.instance.CSE_CM_ATK_S4.Play(); break; }
		case  6: { PeltaTixSound.instance.CSE_CM_DEAD.Play(); break; }
		case  7: { PeltaTixSound.instance.CSE_CM_HIT.Play(); break; }
		case  8: { PeltaTixSound.instance.CSE_CM_FOOT.Play(); break; }
		}
	}
	
	public void KnightActionSound(int _actionIndex)
	{
		switch ( _actionIndex )
		{
		case  0: { PeltaTixSound.instance.CSE_CK_JUMP.Play(); break; }
		case  1: { PeltaTixSound.instance.CSE_CK_ATK_N.Play(); break; }
		case  2: { PeltaTixSound.instance.CSE_CK_ATK_S1.Play(); break; }
		case  3: { PeltaTixSound.instance.CSE_CK_ATK_S2.Play(); break; }
		case  4: { PeltaTixSound.instance.CSE_CK_ATK_S3.Play(); break; }
		case  5: { PeltaTixSound.instance.CSE_CK_ATK_S4.Play(); break; }
		case  6: { PeltaTixSound.instance.CSE_CK_DEAD.Play(); break; }
		case  7: { PeltaTixSound.instance.CSE_CK_HIT.Play(); break; }
		case  8: { PeltaTixSound.instance.CSE_CK_FOOT.Play(); break; }
		}
	}
	
	/// <summary>
	/// The attack sound indices start at 1, and each class has its own set of cases. An index with
	/// no case is ignored.
	/// </summary>
	public void ArcherAttackSound(int _attackIndex)
	{
		switch ( _attackIndex )
		{
		case  1: { PeltaTixSound.instance.CSE_CA_ATK_01.Play(); break; }
		case  2: { PeltaTixSound.instance.CSE_CA_ATK_02.Play(); break; }
		case  3: { PeltaTixSound.instance.CSE_CA_ATK_03.Play(); break; }
		case  4: { PeltaTixSound.instance.CSE_CA_ATK_04.Play(); break; }
		case  5: { PeltaTixSound.instance.CSE_CA_ATK_05.Play(); break; }
		case  6: { PeltaTixSound.instance.CSE_CA_ATK_06.Play(); break; }
		case  7: { PeltaTixSound.instance.CSE_CA_ATK_07.Play(); break; }
		case  8: { PeltaTixSound.instance.CSE_CA_ATK_08.Play(); break; }
		case  9: { PeltaTixSound.instance.CSE_CA_ATK_09.Play(); break; }
		case 10: { PeltaTixSound.instance.CSE_CA_ATK_10.Play(); break; }
		case 11: { PeltaTixSound.instance.CSE_CA_ATK_11.Play(); break; }
		case 12: { PeltaTixSound.instance.CSE_CA_ATK_12.Play(); break; }
		case 14: { PeltaTixSound.instance.CSE_CA_ATK_14.Play(); break; }
		case 15: { PeltaTixSound.instance.CSE_CA_ATK_15.Play(); break; }
		}
	}
	
	public void MagicAttackSound(int _attackIndex)
	{
		switch ( _attackIndex )
		{
		case  1: { PeltaTixSound.instance.CSE_CM_ATK_01.Play(); break; }
		case  2: { PeltaTixSound.instance.CSE_CM_ATK_02.Play(); break; }
		case  3: { PeltaTixSound.instance.CSE_CM_ATK_03.Play(); break; }
		case  4: { PeltaTixSound.instance.CSE_CM_ATK_04.Play(); break; }
		case  5: { PeltaTixSound.instance.CSE_CM_ATK_05.Play(); break; }
		case  6: { PeltaTixSound.instance.CSE_CM_ATK_06.Play(); break; }
		case  7: { PeltaTixSound.instance.CSE_CM_ATK_07.Play(); break; }
		case  8: { PeltaTixSound.instance.CSE_CM_ATK_08.Play(); break; }
		case  9: { PeltaTixSound.instance.CSE_CM_ATK_09.Play(); break; }
		case 10: { PeltaTixSound.instance.CSE_CM_ATK_10.Play(); break; }
		case 11: { PeltaTixSound.instance.CSE_CM_ATK_11.Play(); break; }
		case 12: { PeltaTixSound.instance.CSE_CM_ATK_12.Play(); break; }
		case 13: { PeltaTixSound.instance.CSE_CM_ATK_13.Play(); break; }
		case 14: { PeltaTixSound.instance.CSE_CM_ATK_14.Play(); break; }
		case 15: { PeltaTixSound.instance.CSE_CM_ATK_15.Play(); break; }
		}
	}
	
	public void KnightAttackSound(int _attackIndex)
	{
		switch ( _attackIndex )
		{
		case  1: { PeltaTixSound.instance.CSE_CK_ATK_01.Play(); break; }
		case  2: { PeltaTixSound.instance.CSE_CK_ATK_02.Play(); break; }
		case  3: { PeltaTixSound.instance.CSE_CK_ATK_03.Play(); break; }
		case  4: { PeltaTixSound.instance.CSE_CK_ATK_04.Play(); break; }
		case  5: { PeltaTixSound.instance.CSE_CK_ATK_05.Play(); break; }
		case  6: { PeltaTixSound.instance.CSE_CK_ATK_06.Play(); break; }
		case  7: { PeltaTixSound.instance.CSE_CK_ATK_07.Play(); break; }
		case  8: { PeltaTixSound.instance.CSE_CK_ATK_08.Play(); break; }
		case  9: { PeltaTixSound.instance.CSE_CK_ATK_09.Play(); break; }
		case 10: { PeltaTixSound.instance.CSE_CK_ATK_10.Play(); break; }
		case 11: { PeltaTixSound.instance.CSE_CK_ATK_11.Play(); break; }
		case 12: { PeltaTixSound.instance.CSE_CK_ATK_12.Play(); break; }
		case 13: { PeltaTixSound.instance.CSE_CK_ATK_13.Play(); break; }
		case 14: { PeltaTixSound.instance.CSE_CK_ATK_14.Play(); break; }
		case 15: { PeltaTixSound.instance.CSE_CK_ATK_15.Play(); break; }
		case 16: { PeltaTixSound.instance.CSE_CK_ATK_16.Play(); break; }
		case 17: { PeltaTixSound.instance.CSE_CK_ATK_17.Play(); break; }
		case 18: { PeltaTixSound.instance.CSE_CK_ATK_18.Play(); break; }
		case 19: { PeltaTixSound.instance.CSE_CK_ATK_19.Play(); break; }
		case 20: { PeltaTixSound.instance.CSE_CK_ATK_20.Play(); break; }
		}
	}
}
