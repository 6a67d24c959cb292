/*
 * Handles the on-screen skill buttons for the player. Each button first checks the animator's
 * current state through NewPlayerController_Book's static hashes and ignores the press if a
 * blocking action is playing. Otherwise it starts a cooldown overlay coroutine and tells the
 * controller to perform the action. The overlay coroutine picks one of five Blind/Time pairs by
 * its kind number: 1 to 4 for the skills and 5 for the jump button. It counts down whole seconds,
 * shrinking the sprite fill and showing the seconds left, then hides the overlay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewPlayerButtonController_Book : MonoBehaviour { 
	public GameObject Attack1Blind;
	public GameObject Attack2Blind;
	public GameObject Attack3Blind;
	public GameObject Attack4Blind;
	public GameObject Attack5Blind;
	public UILabel Attack1Time;
	public UILabel Attack2Time;
	public UILabel Attack3Time;
	public UILabel Attack4Time;
	public UILabel Attack5Time;
	[System.NonSerialized]
	public Animator animator;
	/// <summary>
	/// Overlay duration in seconds for skills 1 to 4, assigned 1, 2, 3 and 4 in Start.
	/// </summary>
	protected int _atkS1Time;
	protected int _atkS2Time;
	protected int _atkS3Time;
	protected int _atkS4Time;
	protected bool _isPlayerInfoFinish;

	void Start() {
		_atkS1Time = 1;
		_atkS2Time = 2;
		_atkS3Time = 3;
		_atkS4Time = 4;
		_isPlayerInfoFinish  = false;
		// Every button method below reads the player's state machine through this cached animator,
		// so it must be set before any button is pressed.
		animator = NewPlayerController_Book.GetAnimator(); 
	}

	/// <summary>
	/// Ignored during any skill attack, hit or jump state. The normal attack state itself is not in
	/// the list, so repeated presses still reach ActionAttack.
	/// </summary>
	public void NormalAttack() { //一般攻擊	
		AnimatorStateInfo _animInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(_animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S1_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S2_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S3_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S4_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit01 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit02 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Jump) {
			return;
		}
		
		NewPlayerController_Book.GetController().ActionAttack();   //role do attack action
	}

	/// <summary>
	/// Unlike the other buttons, this guard blocks during the normal attack but not during the hit
	/// states.
	/// </summary>
	public void ProtectSkill() { //跳躍
		AnimatorStateInfo _animInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(_animInfo.fullPathHash == NewPlayerController_Book.ANISTS_N_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S1_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S2_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S3_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S4_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Jump) {
			return;
		}
		// Uses overlay 5 with a fixed 2-second countdown rather than one of the _atkS fields.
		StartCoroutine(AttackSkillDelayTime(5, 2)); //技能blind cool down
		NewPlayerController_Book.GetController().ActionJump();
	}

	/// <summary>
	/// Only the animator state gates presses; the running overlay does not stop another press from
	/// starting a second countdown on the same button.
	/// </summary>
	public void AttackSkill_01() { //技能1
		AnimatorStateInfo _animInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(_animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S1_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S2_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S3_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S4_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit01 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit02 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Jump) {
			return;
		}
		// The overlay coroutine runs alongside the attack; StartCoroutine returns after its first
		// step, so the overlay is already shown when ActionSkillAttack01 is called.
		StartCoroutine(AttackSkillDelayTime(1, _atkS1Time)); //技能blind cool down
		NewPlayerController_Book.GetController().ActionSkillAttack01();		
	}

	public void AttackSkill_02() { //技能2
		AnimatorStateInfo _animInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(_animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S1_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S2_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S3_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S4_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit01 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit02 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Jump) {
			return;
		}
		StartCoroutine(AttackSkillDelayTime(2, _atkS2Time)); //技能blind cool down
		NewPlayerController_Book.GetController().ActionSkillAttack02();
	}

	public void AttackSkill_03() { //技能3
		AnimatorStateInfo _animInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(_animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S1_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S2_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S3_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S4_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit01 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit02 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Jump) {
			return;
		}
		StartCoroutine(AttackSkillDelayTime(3, _atkS3Time)); //技能blind cool down
		NewPlayerController_Book.GetController().ActionSkillAttack03();
	}

	public void AttackSkill_04() { //技能4
		AnimatorStateInfo _animInfo = animator.GetCurrentAnimatorStateInfo(0);
		if(_animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S1_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S2_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S3_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_S4_ATK || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit01 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Hit02 || _animInfo.fullPathHash == NewPlayerController_Book.ANISTS_Jump) {
			return;
		}
		StartCoroutine(AttackSkillDelayTime(4, _atkS4Time)); //技能blind cool down
		NewPlayerController_Book.GetController().ActionSkillAttack04();
	}

	/// <summary>
	/// A _kind outside 1 to 5 matches neither switch and does nothing. A _playTime of zero or less
	/// skips the loop, so the overlay is shown and hidden in the same frame.
	/// </summary>
	private IEnumerator AttackSkillDelayTime(int _kind, int _playTime)
    {
		// 技能CD進度條
		switch(_kind) {
			case 1:
				Attack1Blind.SetActive(true);
				for(int _i=_playTime; _i>0; _i--) {
					// Fill falls in equal steps and never reaches zero before the overlay hides.
					// For example, _playTime 3 gives fills of 1, 0.667 and 0.333 with labels "3",
					// "2" and "1", one second apart.
					Attack1Blind.GetComponent<UISprite>().fillAmount = (float)_i/(float)_playTime; //讓進度條縮減
					Attack1Time.text = _i.ToString();
					yield return new WaitForSeconds(1f); //sec count down				
				}				
				break;
			case 2:
				Attack2Blind.SetActive(true);
				for(int _i=_playTime; _i>0; _i--) {
					Attack2Blind.GetComponent<UISprite>().fillAmount = (float)_i/(float)_playTime;
					Attack2Time.text = _i.ToString();
					yield return new WaitForSeconds(1f);					
				}				
				break;
			case 3:
				Attack3Blind.SetActive(true);
				for(int _i=_playTime; _i>0; _i--) {
					Attack3Blind.GetComponent<UISprite>().fillAmount = (float)_i/(float)_playTime;
					Attack3Time.text = _i.ToString();
					yield return new WaitForSeconds(1f);					
				}				
				break;
			case 4:
				Attack4Blind.SetActive(true);
				for(int _i=_playTime; _i>0; _i--) {
					Attack4Blind.GetComponent<UISprite>().fillAmount = (float)_i/(float)_playTime;
					Attack4Time.text = _i.ToString();
					yield return new WaitForSeconds(1f);				
				}				
				break;
			case 5:
				Attack5Blind.SetActive(true);
				for(int _i=_playTime; _i>0; _i--) {
					Attack5Blind.GetComponent<UISprite>().fillAmount = (float)_i/(float)_playTime;
					Attack5Time.text = _i.ToString();
					yield return new WaitForSeconds(1f);				
				}				
				break;				
		}
		// Runs only after the countdown loop finishes, hiding the same overlay the first switch
		// showed.
		switch(_kind) {
			case 1:
				Attack1Blind.SetActive(false);
				break;
			case 2:
				Attack2Blind.SetActive(false);
				break;
			case 3:
				Attack3Blind.SetActive(false);
				break;
			case 4:
				Attack4Blind.SetActive(false);
				break;	
			case 5:
				Attack5Blind.SetActive(false);
				break;				
		}		
    }	
}
