/*
 * Sets the parent NewEnemyMain's cameraEnabled to true once the MainCamera-tagged camera renders
 * this object; nothing here resets it.
 */
using UnityEngine;

public class NewEnemySprite : MonoBehaviour {
	private NewEnemyMain enemyMain;

	void Awake () {
		enemyMain = GetComponentInParent<NewEnemyMain>();
	}

	void OnBecameVisible() {
	}

	void OnBecameInvisible() {
	}

	void OnWillRenderObject() {
		if (Camera.current.tag == "MainCamera") {
			enemyMain.cameraEnabled = true;
		}
	}
}
