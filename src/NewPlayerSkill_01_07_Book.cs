/*
 * Spawns skill effects for this character: slots 0 to 3 clone prefabs at the AttackPoint child
 * with its x scale, and slot 2 spawns a vertical pair. ActionFire4 starts a volley in which
 * ActionFireStart launches ActionFireCon three times, 0.4 seconds apart. Each launch spawns the
 * slot 4 prefab 13 units above the character, tilted by facing. It then hands every
 * NewFireBullet_01_Book in the clone an angle and the character as ownwer.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerSkill_01_07_Book : MonoBehaviour {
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
		// The spawn point is captured once here, so all three volleys drop from where the
		// character stood when the skill began, even if it moves afterwards.
		Vector3 _goPos = new Vector3(this.transform.position.x, this.transform.position.y + 13, this.transform.position.z);
		StartCoroutine(ActionFireStart(_goPos));
	}

	IEnumerator ActionFireStart(Vector3 _goPos)
	{
		for(int _i=0; _i<3; _i++)
		{
			StartCoroutine(ActionFireCon(_goPos));
			// WaitForSeconds follows Time.timeScale; at scale 1 the spawns happen at about 0, 0.4
			// and 0.8 seconds.
			yield return new WaitForSeconds(0.4f);
		}
	}

	IEnumerator ActionFireCon(Vector3 _goPos)
	{
		GameObject go = Instantiate(fireObjectList[4], _goPos, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		
		// Facing is read again at each spawn, so turning mid-volley changes later shots: x scale 1
		// gives a z rotation of -60 degrees, -1 gives 60.
		go.transform.localRotation = Quaternion.Euler(0, 0, this.transform.localScale.x * -60f);
		
		NewFireBullet_01_Book[] newFireBullets = go.GetComponentsInChildren<NewFireBullet_01_Book>();
		
		foreach(NewFireBullet_01_Book newFireBullet in newFireBullets)
		{
			// Any x scale not above zero, including 0, takes the -120 angle.
			if(this.transform.localScale.x > 0f)
			{
				newFireBullet.angle = -60f;
			}
			else
			{
				newFireBullet.angle = -120f;
			}
			
			newFireBullet.ownwer = this.transform;
		}
		yield return 0;
	}
}
