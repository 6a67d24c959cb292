/*
 * Spawns this character's skill effects by cloning prefabs from fireObjectList near the
 * AttackPoint child. Each clone copies the character's x scale so it faces the same way, and the
 * character becomes each bullet's ownwer. Most slots shift the spawn one or two units up.
 * ActionFire3 also turns a scene object found by name to match the facing.
 */
using UnityEngine;

public class NewPlayerSkill_01_08_Book : MonoBehaviour {
	public GameObject[] fireObjectList;

	public void ActionFire () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[0], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		// Setting position after Instantiate overrides the attack point's height, so the clone
		// ends one unit above it.
		go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire1 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[1], attackPoint.position, Quaternion.identity) as GameObject;
		// Y scale 2, against 1 in the other slots, stretches this effect vertically; x still
		// carries only the facing.
		go.transform.localScale = new Vector3(this.transform.localScale.x, 2f, 1f);
		go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire2 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		// The pair is spaced two units apart: this clone sits two units above the attack point and
		// the second sits exactly at it.
		go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 2.0f, attackPoint.position.z);
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
		
		GameObject go1 = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		go1.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y, attackPoint.position.z);
		go1.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go1.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire3 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[3], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		
		// GameObject.Find searches the whole scene for an active object with this exact name and
		// returns null if none exists, which makes the next line throw.
		GameObject go1 = GameObject.Find("Player01_08_S3_Weapon_Particle");
		// Y rotation is 80 degrees when the x scale is 1 and -80 when it is -1.
		go1.transform.localRotation = Quaternion.Euler(0,this.transform.localScale.x*80.0f ,0);
		
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire4 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}

}
