/*
 * Forwards 2D collisions on the player's body to the parent NewPlayerController_Book. Touching an
 * object named "DeathCollider" kills the player. While the player is not jumping, staying on Road,
 * MoveObject or Enemy objects records the parent's height as the ground level.
 */
using UnityEngine;

public class NewPlayerBodyCollider_Book : MonoBehaviour {
	NewPlayerController_Book playerCtrl;
	protected EffectManager_old _effManager; 
	protected int _playerDef; //玩家防禦力
	protected bool _isPlayerInfoFinish;
	
	private void Awake() {
		// Assumes this collider is a direct child of the controller's object; Awake caches the
		// controller before any collision callback runs.
		playerCtrl = transform.parent.GetComponent<NewPlayerController_Book>();
		_effManager = GameObject.FindGameObjectWithTag("EffectManager").GetComponent<EffectManager_old>();
		_playerDef = 100;
	}

	void SuperModeEnd() {
		playerCtrl.superArmor = false;
		playerCtrl.GetComponent<Object_AfterImage>().afterImageEnabled = false;
		playerCtrl.basScaleX = 1f;
		playerCtrl.transform.localScale = new Vector3(playerCtrl.basScaleX, 1f, 1f);
	}

	private void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.name == "DeathCollider") {
			playerCtrl.Dead(true);
		}
	}

	private void OnCollisionStay2D(Collision2D col) {
		// Skipping while jumped keeps groundY at the take-off height instead of following the
		// player mid-air.
		if(!playerCtrl.jumped) {
			if(col.gameObject.tag == "Road" || col.gameObject.tag == "MoveObject" || col.gameObject.tag == "Enemy") {
				playerCtrl.groundY = transform.parent.transform.position.y;
			}
		}
	}
}
