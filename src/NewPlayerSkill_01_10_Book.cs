/*
 * Spawns skill effects for this character: slots 0 to 3 clone prefabs at the AttackPoint child,
 * using its x scale for facing. Slot 1 is stretched vertically and slot 2 spawns a vertical pair.
 * ActionFire4 hands off to ActionFireStart, which calls ActionFireCon three times, 0.4 seconds
 * apart. Each call spawns the slot 4 prefab 13 units above the character's starting spot and sets
 * up every NewFireBullet_01_Book inside it.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerSkill_01_10_Book : MonoBehaviour {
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
		// Y scale 2, against 1 elsewhere, stretches the effect vertically without touching facing.
		go.transform.localScale = new Vector3(this.transform.localScale.x, 2f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire2 () {
		Transform attackPoint = this.transform.Find("AttackPoint");
		GameObject go = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
		
		GameObject go1 = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
		// This second clone sits one unit below the attack point, mirroring the first one unit
		// above, so the pair is two units apart.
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
		Vector3 _goPos = new Vector3(this.transform.position.x, this.transform.position.y + 13, this.transform.position.z);
		StartCoroutine(ActionFireStart(_goPos));
	}

	IEnumerator ActionFireStart(Vector3 _goPos)
	{
		for(int _i=0; _i<3; _i++)
		{
			// Each spawn runs as its own coroutine and the loop does not wait for it; only the 0.4
			// second delay separates the three spawns.
			StartCoroutine(ActionFireCon(_goPos));
			yield return new WaitForSeconds(0.4f);
		}
	}

	IEnumerator ActionFireCon(Vector3 _goPos)
	{
		GameObject go = Instantiate(fireObjectList[4], _goPos, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);

		// Tilt follows facing at the moment of each spawn: x scale 1 gives -60 degrees about z, -1
		// gives 60.
		go.transform.localRotation = Quaternion.Euler(0, 0, this.transform.localScale.x * -60f);
		
		NewFireBullet_01_Book[] newFireBullets = go.GetComponentsInChildren<NewFireBullet_01_Book>();
		
		foreach(NewFireBullet_01_Book newFireBullet in newFireBullets)
		{
			// A positive x scale gives -60 and zero or negative gives -120.
			// GetComponentsInChildren includes the clone's root, so every bullet on or under it
			// gets the same value.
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
