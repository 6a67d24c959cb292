/*
 * Spawns this character's five skill effects. Each action clones one prefab from fireObjectList at
 * a named child attack point and copies the character's x scale for facing. It then sets the
 * character as the NewFireBullet_Book's ownwer, so every prefab needs that component.
 */
using UnityEngine;

public class NewPlayerSkill_01_09_Book : MonoBehaviour {
	public GameObject[] fireObjectList;
	
	public void ActionFire () {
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
	
	public void ActionFire4 () {
		// The final skill spawns from a separate child, AttackPoint4, which must exist directly
		// under this transform or Find returns null.
		Transform attackPoint = this.transform.Find("AttackPoint4");
		GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
		// Enlarges the effect while keeping facing tied to the sign: x scale 1 gives (3, 4, 1) and
		// -1 gives (-3, 4, 1).
		go.transform.localScale = new Vector3(this.transform.localScale.x*3f, 4f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}

}
