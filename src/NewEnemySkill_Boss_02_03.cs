/*
 * Fires a three-shot burst from the AttackPoint2 child. ActionFire reads that position once, and
 * ActionFireStart starts one shot there every 0.2 s. Each shot copies the first fireObjectList
 * prefab and gives every NewFireBullet_01 under it this enemy as owner and enemyAttackNum2 as
 * damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewEnemySkill_Boss_02_03 : MonoBehaviour {
	public GameObject[] fireObjectList;
	private NewEnemyMain newEnemyMain;

	// Use this for initialization
	public void Awake () {
		// NewEnemyMain must be on this same GameObject, because each shot reads its attack value.
		newEnemyMain = gameObject.GetComponent<NewEnemyMain>();
	}

	public void ActionFire(){	
		Vector3 _goPos = transform.Find("AttackPoint2").position;
		StartCoroutine(this.ActionFireStart(_goPos));
	}

	IEnumerator ActionFireStart(Vector3 _goPos){
		for (int _i=0; _i<3; _i++) {
			StartCoroutine(this.ActionFireCon(_goPos));
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	IEnumerator ActionFireCon(Vector3 _goPos){
		GameObject go = Instantiate(fireObjectList[0], _goPos, Quaternion.identity) as GameObject;
		// Integer Random.Range leaves out 6, so one of the five cases always runs; for example, 4
		// moves the shot to x + 1.
		switch( Random.Range(1,6) )
		{
			case 1:go.transform.position = new Vector3(_goPos.x - 2, _goPos.y, _goPos.z);
				   break;
			case 2:go.transform.position = new Vector3(_goPos.x - 1, _goPos.y, _goPos.z);
			break;
			case 3:go.transform.position = new Vector3(_goPos.x, _goPos.y, _goPos.z);
			break;
			case 4:go.transform.position = new Vector3(_goPos.x + 1, _goPos.y, _goPos.z);
			break;
			case 5:go.transform.position = new Vector3(_goPos.x + 2, _goPos.y, _goPos.z);
			break;
		}
		go.transform.localScale = new Vector3(1,1,1);
		go.transform.localRotation = Quaternion.Euler(0, 0, -90);
		NewFireBullet_01[] newFireBullets = go.GetComponentsInChildren<NewFireBullet_01>();
		foreach (NewFireBullet_01 newFireBullet in newFireBullets) {
			newFireBullet.ownwer = transform;
			newFireBullet.enemyBulletAtk = newEnemyMain.enemyAttackNum2;
		}
		yield return 0;
	}
}
