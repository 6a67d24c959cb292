/*
 * Instantiates skill prefabs held in fireObjectList, flipping each one by this object's x scale
 * sign. Index 0 and 1 shots start at the child "AttackPoint" and get this transform as owner.
 * ActionFire2 and ActionFire3 drive coroutines that place three more spawns at 0.5 second steps.
 * ActionFire4 spawns at this object's own position, with no child lookup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewPlayerSkill_02_09_Book : MonoBehaviour
{

	public GameObject[] fireObjectList;

	public void ActionFire()
    {
        // A missing "AttackPoint" child makes Find return null, so the Instantiate call throws.
        Transform attackpoint = this.transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[0], attackpoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
      
    }

    public void ActionFire1()
    {
        Transform attackpoint = this.transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[1], attackpoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 0.5f, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    
    }

    public void ActionFire2()
    {
        // Copied once, so a moving owner does not drag the volley along.
        Vector3 goPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        StartCoroutine(ActionFireStart(goPos));      
    }

    IEnumerator ActionFireStart(Vector3 _goPos)
    {
        for (int _i = 0; _i < 3; _i++)
        {
            // For x scale -1 the three spawns sit 4, 8 and 12 units to the left and 2.8 up.
            if (transform.localScale.x > 0)
                StartCoroutine(ActionFireCon(_goPos + new Vector3(4f * (_i + 1), 2.8f, 0)));
            else
                StartCoroutine(ActionFireCon(_goPos + new Vector3(-4f * (_i + 1), 2.8f, 0)));
            yield return new WaitForSeconds(.5f);
        }
    }



    IEnumerator ActionFireCon(Vector3 _goPos)
    {
        GameObject go = Instantiate(fireObjectList[2], _goPos, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        yield return 0;
    }

    public void ActionFire3()
    {
        Transform transf = this.transform.Find("AttackPoint3");
        StartCoroutine(ActionFireStart2(transf));
    }

    IEnumerator ActionFireStart2(Transform _goPos)
    {
        
        // Reads the AttackPoint3 transform live on each pass. The offsets run 0, 5, 10 to the
        // right or 0, -4, -8 to the left.
        for (int _i = 0; _i < 3; _i++)
        {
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
        // Uses x scale times -5 and a fixed height of 10. A right-facing owner gives -5.
        go.transform.localScale = new Vector3(transform.localScale.x * -5, 10, 1);
        yield return 0;
    }
    
    public void ActionFire4()
    {
        // Uses this object itself rather than a child, so no Find lookup can fail here.
        Transform transf = this.transform;
        GameObject go = Instantiate(fireObjectList[4], transf.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
    }

    IEnumerator TimeDelay()
    {
        // At a time scale of 0.5, the scaled one-second wait takes roughly two real seconds. After
        // that the time scale is forced to 1.
        Time.timeScale = 0.5f;
        yield return new WaitForSeconds(1f);
        Time.timeScale =1f;
    }
}
