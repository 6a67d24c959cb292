/*
 * Spawns this character's skill effects: slots 0 and 1 clone prefabs at AttackPoint, copy its
 * facing and set it as ownwer. ActionFire2 and ActionFire3 each spawn three delayed clones through
 * coroutines. ActionFire4 clones at AttackPoint6 and turns a particle object, found in the scene
 * by name, to match the facing.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerSkill_02_02_Book : MonoBehaviour {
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
		go.transform.localScale = new Vector3(this.transform.localScale.x, 0.5f, 1f);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	public void ActionFire2 () {
		Vector3 _goPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		StartCoroutine(ActionFireStart(_goPos));
	}
	
	IEnumerator ActionFireStart(Vector3 _goPos)
	{
		for(int _i=0; _i<3; _i++)
		{
			if(this.transform.localScale.x > 0f)
			{
				// With x scale 1 the three clones land 4, 8 and 12 units ahead of the starting
				// spot, 2.8 units up, half a second apart.
				StartCoroutine(ActionFireCon(_goPos + new Vector3((_i+1)*4f, 2.8f, 0)));
			}
			else
			{
				StartCoroutine(ActionFireCon(_goPos + new Vector3(-(_i+1)*4f, 2.8f, 0)));
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	IEnumerator ActionFireCon(Vector3 _goPos)
	{
		GameObject go = Instantiate(fireObjectList[2], _goPos, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		yield return 0;
	}

	public void ActionFire3 () {
		Transform attackPoint = this.transform.Find("AttackPoint3");
		// Passing the Transform rather than its position lets each pass of the loop read the
		// attack point's current location.
		StartCoroutine(ActionFireStart2(attackPoint));
	}
	
	IEnumerator ActionFireStart2(Transform _goPos)
	{
		for(int _i=0; _i<3; _i++)
		{
			if(this.transform.localScale.x > 0f)
			{
				StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(5f*_i, 0f, 0f)));
			}
			else
			{
				StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(-4f*_i, 0f, 0f)));
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	IEnumerator ActionFireCon2(Vector3 _goPosVect)
	{
		GameObject go = Instantiate(fireObjectList[3], _goPosVect, Quaternion.identity) as GameObject;
		// The effect is mirrored against facing and enlarged: x scale -1 gives (5, 10, 1).
		go.transform.localScale = new Vector3(this.transform.localScale.x*-5f, 10f, 1f);
		yield return 0;
	}

	public void ActionFire4 () {
		Transform attackPoint = this.transform.Find("AttackPoint6");
		GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
		go.transform.localScale = new Vector3(this.transform.localScale.x, 1f, 1f);
		// GameObject.Find looks through the whole scene for an active object with this name; if
		// none is found it returns null and the rotation below throws.
		GameObject go1 = GameObject.Find("Player02_02_S4_Weapon_Particle");
		// Y rotation is 90 degrees for x scale 1 and -90 for -1.
		go1.transform.localRotation = Quaternion.Euler(0,this.transform.localScale.x*90.0f ,0);
		go.GetComponent<NewFireBullet_Book>().ownwer = this.transform;
	}
	
	IEnumerator TimeDelay()
	{
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(1f);
		Time.timeScale = 1f;
	}
}
