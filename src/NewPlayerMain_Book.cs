/*
 * Feeds horizontal input to the player controller on every physics step. On Android and iOS it
 * uses the static _whatBtnPress value set elsewhere, and on other platforms the Horizontal axis;
 * it then passes the value to ActionMove unless the controller is inactive.
 */
using UnityEngine;
/****************************************************
 *			  플레이어를 컨트롤하는 함수
 ***************************************************/
public class NewPlayerMain_Book : MonoBehaviour {

	// 플레이어 제어 컴포넌트
	[System.NonSerialized]
	public	NewPlayerController_Book	playerCtrl;

	public static float _whatBtnPress = 0;

	public virtual void Start() {
		playerCtrl = GetComponent<NewPlayerController_Book>();
	}

	// 수동 플레이어 이동 제어
	public virtual void FixedUpdate() {
		PlayerManualPlay();
	}

	public static float joyMv;

	public void PlayerManualPlay() {
		if (!playerCtrl.activeSts) {
			return;
		}
		
		// 이동----------------------------
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			joyMv = _whatBtnPress;
		}
		else
		{
			joyMv = Input.GetAxis("Horizontal");
		}

		// 속성변경
		playerCtrl.ActionMove(joyMv);
	}
}
