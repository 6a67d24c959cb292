/*
 * Spawns skill effects: slots 0 and 1 clone prefabs at AttackPoint with the character's facing and
 * set it as ownwer. ActionFire2 and ActionFire3 each run a coroutine loop that spawns three clones
 * half a second apart, stepping them out in front of the character. ActionFire4 places one large
 * effect seven units ahead.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerSkill_02_01_Book : MonoBehaviour {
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
		// Y scale 0.5, against 1 in the other slots, squashes this effect vertically.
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
				// Offsets step out by 4 units per shot, to 4, 8 and then 12 units ahead and 2.8
				// units up, measured from the position captured when the skill started.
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
		// The coroutine gets the Transform rather than a position and reads it on every pass, so
		// later hits follow AttackPoint3 if the character moves.
		Transform attackPoint = this.transform.Find("AttackPoint3");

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
		// The negative factor mirrors the effect against facing and enlarges it: x scale 1 gives
		// (-5, 10, 1).
		go.transform.localScale = new Vector3(this.transform.localScale.x*-5f, 10f, 1f);
		yield return 0;
	}

	public void ActionFire4 () {

		GameObject go = Instantiate(fireObjectList[4], this.transform.position, Quaternion.identity) as GameObject;
		if(this.transform.localScale.x>0f)
		{
			go.transform.position = this.transform.position + new Vector3(7f, 2.5f, 0);
		}
		else
		{
			go.transform.position = this.transform.position + new Vector3(-7f, 2.5f, 0);
		}

		// Scale is twenty on every axis, with x mirrored against facing: x scale 1 gives (-20, 20,
		// 20).
		go.transform.localScale = new Vector3(this.transform.localScale.x*-20f, 20f, 20f);
	}

}
