/*
 * Spawns the book character's skill effects. Each public action clones one prefab from
 * fireObjectList at the child named AttackPoint and copies the character's x scale so the effect
 * faces the same way. It then records the character as the spawned bullet's ownwer. Slots 0 to 4
 * match ActionFire through ActionFire4, so the array needs at least five entries. Every prefab
 * needs a NewFireBullet_Book component, or GetComponent returns null and the call throws.
 */
using UnityEngine;

public class NewPlayerSkill_01_05_Book : MonoBehaviour {
	/// <summary>
	/// Prefabs indexed by skill slot; an index past the end of the array throws
	/// IndexOutOfRangeException.
	/// </summary>
	public GameObject[] fireObjectList;
	
	public void ActionFire () {
		// Transform.Find only looks at direct children by name; if none is called AttackPoint it
		// returns null and the next line throws.
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[0], attackPoint.position, Quaternion.identity) as GameObject;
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
		// Slot 2 spawns two copies, one unit above and one unit below the attack point, e.g. at y
		// = 3 and y = 1 when the point sits at y = 2.
		GameObject go = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;

		GameObject go1 = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		go1.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y - 1.0f, attackPoint.position.z);
		go1.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go1.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}

	public void ActionFire3 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[3], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}

	public void ActionFire4 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
		// This takes its facing from the character's x scale, like the other skills, so the
		// character's x scale decides the direction.
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}

}
