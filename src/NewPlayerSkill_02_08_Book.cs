/*
 * Creates attack effects for its object from the prefab slots in fireObjectList. The sign of this
 * object's x scale sets the facing of every spawn. ActionFire and ActionFire1 fire single owned
 * projectiles from the child "AttackPoint". ActionFire2 and ActionFire3 start staggered
 * three-spawn volleys. ActionFire4 drops one effect at "AttackPoint4".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewPlayerSkill_02_08_Book : MonoBehaviour
{

	/// <summary>
	/// The array needs at least five prefabs. Each method reads a fixed index, and an empty slot
	/// fails only when that method runs.
	/// </summary>
	public GameObject[] fireObjectList;

	public void ActionFire()
    {
        Transform attackpoint = this.transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[0], attackpoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
      
    }

    public void ActionFire1()
    {
        Transform attackpoint = this.transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[1], attackpoint.position, Quaternion.identity) as GameObject;
        // Only the height differs from ActionFire: it is halved while facing still follows the
        // owner.
        go.transform.localScale = new Vector3(transform.localScale.x, 0.5f, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    
    }

    public void ActionFire2()
    {
        // The position is copied now, so the volley stays where the owner stood when the call was
        // made.
        Vector3 goPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        StartCoroutine(ActionFireStart(goPos));      
    }

    IEnumerator ActionFireStart(Vector3 _goPos)
    {
        for (int _i = 0; _i < 3; _i++)
        {
            if (transform.localScale.x > 0)
                StartCoroutine(ActionFireCon(_goPos + new Vector3(4f * (_i + 1), 2.8f, 0)));
            else
                StartCoroutine(ActionFireCon(_goPos + new Vector3(-4f * (_i + 1), 2.8f, 0)));
            // With x scale 1 at the start position, the spawns land at +4, +8 and +12 in x, 0.5
            // seconds apart.
            yield return new WaitForSeconds(.5f);
        }
    }



    IEnumerator ActionFireCon(Vector3 _goPos)
    {
        GameObject go = Instantiate(fireObjectList[2], _goPos, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        // The spawn happens before this yield, so it runs at once inside StartCoroutine.
        yield return 0;
    }

    public void ActionFire3()
    {
        Transform transf = this.transform.Find("AttackPoint3");
        StartCoroutine(ActionFireStart2(transf));
    }

    IEnumerator ActionFireStart2(Transform _goPos)
    {
        for (int _i = 0; _i < 3; _i++)
        {
            // Right-facing offsets step by 5 and left-facing ones by 4. This gives 0, 5, 10 or 0,
            // -4, -8.
            if (transform.localScale.x > 0)
                StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(5f * _i, 0, 0)));
            else
                StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(-4f * _i, 0, 0)));
            yield return new WaitForSeconds(.5f);
        }
    }



    IEnumerator ActionFireCon2(Vector3 _goPosVect)
    {
        GameObject go = Instantiate(fireObjectList[3], _goPosVect, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x * -5, 10, 1);
        yield return 0;
    }
    
    public void ActionFire4()
    {
        Transform transf = this.transform.Find("AttackPoint4");
        GameObject go = Instantiate(fireObjectList[4], transf.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
    }

    IEnumerator TimeDelay()
    {
        // Halves game speed, and then sets it back to exactly 1 after one scaled second, which is
        // about two real ones.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(1f);
        Time.timeScale =1f;
    }
}
