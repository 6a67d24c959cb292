/*
 * Spawns this character's five skill prefabs from fireObjectList at child attack points, copying
 * the character's x scale so each effect faces the same way. Slots 0 to 3 follow one pattern.
 * ActionFire4 takes a direction argument that picks between two spawn points.
 */
using UnityEngine;

public class NewPlayerSkill_01_06_Book : MonoBehaviour {
	public GameObject[] fireObjectList;

	public void ActionFire () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[0], attackPoint.position, Quaternion.identity) as GameObject;
		// Bullet facing follows the sign of the character's x scale: 1 keeps the prefab's default
		// orientation, -1 mirrors it.
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire1 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[1], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire2 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire3 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[3], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	/// <summary>
	/// Only _dir == 1 takes the first branch. Any other value, including 0 or 2, spawns from
	/// AttackPoint4 with the x scale negated, so a character at x scale 1 gives the effect -1 and
	/// it points the other way.
	/// </summary>
	public void ActionFire4 (int _dir) {
		if(_dir == 1)
		{
			Transform attackPoint = this.transform.Find("AttackPoint");
			GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
			go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
			go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
		}
		else
		{
			Transform attackPoint = this.transform.Find("AttackPoint4");
			GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
			go.transform.localScale = new Vector3(this.transform.localScale.x*-1, 1f, 1f);
			go.GetComponent<NewFireBullet_Book>().ownwer = go.transform;
		}
	}
}
