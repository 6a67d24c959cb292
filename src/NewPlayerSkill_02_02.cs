/*
 * Spawns the prefabs for one character's five attacks. Each Action method takes a fixed index of
 * fireObjectList and places clones at a named child point or at an offset from the character.
 * Start caches the scene's NewStageGM, whose WeaponLocation parents every clone, so the Action
 * methods must not run before Start. The sign of transform.localScale.x acts as facing: it mirrors
 * each clone and picks the side of the offsets. ActionFire2 and ActionFire3 each run a coroutine
 * that spawns three clones half a second apart through one-frame helper coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewPlayerSkill_02_02 : MonoBehaviour {

	public GameObject[] fireObjectList;

	NewStageGM newStageGM;

	// Use this for initialization
	void Start () {

		newStageGM = GameObject.FindGameObjectWithTag ("GameController").GetComponent<NewStageGM>();
	}

	public void ActionFire()
	{
		// Requires a child named AttackPoint; without it Find returns null and point.position
		// throws.
		Transform point = transform.Find("AttackPoint");
		
		GameObject go = Instantiate(fireObjectList[0], point.position, Quaternion.identity) as GameObject;
		go.transform.parent = newStageGM.WeaponLocation;
		
		// A caster with x scale -1 gives the clone (-1, 1, 1), mirroring it to face left.
		go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
		go.GetComponent<NewFireBullet>().ownwer = transform;
	}

	public void ActionFire1()
	{
		Transform point = transform.Find("AttackPoint");
		
		GameObject go = Instantiate(fireObjectList[1], point.position, Quaternion.identity) as GameObject;
		go.transform.parent = newStageGM.WeaponLocation;
		
		go.transform.localScale = new Vector3(transform.localScale.x, 0.5f, 1);
		go.GetComponent<NewFireBullet>().ownwer = transform;
	}

	public void ActionFire2()
	{
		Vector3 _goPos;
		// The position is copied at call time, so all three spawns sit relative to where the
		// caster stood then, even if it moves during the one-second volley.
		_goPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

		StartCoroutine(ActionFireStart(_goPos));
		
	}

	IEnumerator ActionFireStart(Vector3 _goPos)
	{
		int _i = 0;
		
		while(_i < 3)
		{
			// Facing is re-read on each pass; facing right, the offsets come out as (4, 2.8), (8,
			// 2.8) and (12, 2.8).
			if(transform.localScale.x > 0)
			{
				StartCoroutine(ActionFireCon(_goPos + new Vector3(4 * (_i + 1), 2.8f, 0)));
			}
			
			else
			{
				StartCoroutine(ActionFireCon(_goPos + new Vector3(-4 * (_i + 1), 2.8f, 0)));
			}
			
			
			yield return new WaitForSeconds(0.5f);
			
			_i++;
		}
		
	}
	
	
	IEnumerator ActionFireCon(Vector3 _goPos)
	{
		GameObject go = Instantiate(fireObjectList[2], _goPos, Quaternion.identity) as GameObject;
		go.transform.parent = newStageGM.WeaponLocation;
		
		go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
		
		yield return 0;
	}


	public void ActionFire3()
	{
		Transform _goPos = transform.Find("AttackPoint3");

		StartCoroutine(ActionFireStart2(_goPos));
	}

	IEnumerator ActionFireStart2(Transform _goPos)
	{
		int _i = 0;
		
		while(_i < 3)
		{
			if(transform.localScale.x > 0)
			{
				StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(5 * _i, 0, 0)));
			}
			
			else
			{
				StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(-4 * _i, 0, 0)));
			}
			
			yield return new WaitForSeconds(0.5f);
			
			_i++;
		}
	}

	IEnumerator ActionFireCon2(Vector3 _goPosVect)
	{
		GameObject go = Instantiate(fireObjectList[3], _goPosVect, Quaternion.identity) as GameObject;
		go.transform.parent = newStageGM.WeaponLocation;
		
		go.transform.localScale = new Vector3(transform.localScale.x * -5, 10, 1);
		
		yield return 0;
	}

	public void ActionFire4()
	{
		Transform point = transform.Find("AttackPoint6");
		
		GameObject go = Instantiate(fireObjectList[4], point.position, Quaternion.identity) as GameObject;
		go.transform.parent = newStageGM.WeaponLocation;
		
		go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
		
		if(gameObject.tag == "Player")
		{
			GameObject _goParticle = GameObject.Find("Player02_02_S4_Weapon_Particle");
			// An x scale of 1 turns the particle 90 degrees about y, and -1 turns it -90.
			_goParticle.transform.localRotation = Quaternion.Euler(0, transform.localScale.x * 90, 0);
		}
		else if(gameObject.tag == "PlayerBattle")
		{
			GameObject _goParticle = GameObject.Find("BattlePlayer02_02_S4_Weapon_Particle");
			_goParticle.transform.localRotation = Quaternion.Euler(0, transform.localScale.x * 90, 0);
		}
		
		
		
		go.GetComponent<NewFireBullet>().ownwer = transform;
	}

	IEnumerator TimeDelay()
	{
		// WaitForSeconds counts scaled time, so at half speed this one-second wait lasts about two
		// real seconds.
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(1.0f);
		Time.timeScale = 1.0f;
	}

}
