/*
 * Fires two shots 0.5 s apart from where the AttackPoint child is when ActionFire runs. Each shot
 * copies the first fireObjectList prefab at 0.7 scale and is owned by this enemy, with
 * enemyAttackNum as its damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewEnemySkill_Boss_03 : MonoBehaviour {
	public GameObject[] fireObjectList;
	private NewEnemyMain newEnemyMain;
	
	// Use this for initialization
	public void Awake () {
		newEnemyMain = gameObject.GetComponent<NewEnemyMain>();
	}

	public void ActionFire(){	
		Vector3 _goPos = transform.Find("AttackPoint").position;
		StartCoroutine(this.ActionFireStart(_goPos));
	}

	IEnumerator ActionFireStart(Vector3 _goPos){
		for (int _i=0; _i<2; _i++) {
			StartCoroutine(this.ActionFireCon(_goPos));
			yield return new WaitForSeconds(0.5f);
		}
	}

	IEnumerator ActionFireCon(Vector3 _goPos){
		GameObject go = Instantiate(fireObjectList[0], _goPos, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
		// GetComponent looks only at the copy's root object, so the prefab root must hold the
		// NewFireBullet.
		go.GetComponent<NewFireBullet>().ownwer = transform;
		go.GetComponent<NewFireBullet>().enemyBulletAtk = newEnemyMain.enemyAttackNum;
		yield return 0;
	}
}
