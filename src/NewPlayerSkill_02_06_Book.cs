/*
 * Spawns skill effects from fireObjectList around the character, choosing the facing from the sign
 * of the character's x scale. ActionFire and ActionFire1 place one projectile at AttackPoint and
 * set its ownwer, ActionFire2 and ActionFire3 spread three spawns over one second through
 * coroutines, and ActionFire4 places a single large effect above and ahead of the character.
 * Indices 0 to 4 are read, so the list needs five prefabs.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using GUIAnimator;
using System.Collections.Generic;
using LitJson;



public class NewPlayerSkill_02_06_Book : MonoBehaviour
{
    public GameObject[] fireObjectList;

    public void ActionFire()
    {
        Transform goPos = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[0], goPos.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        // GetComponent returns null if the prefab lacks NewFireBullet_Book, so the prefab must
        // carry it for this line to succeed.
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }
    public void ActionFire1()
    {
        Transform goPos = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[1], goPos.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 0.5f, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }
    public void ActionFire2()
    {
        // The copied position fixes where all three timed spawns appear.
        Vector3 goPos1 = new Vector3(transform.position.x , transform.position.y, transform.position.z);
        StartCoroutine(ActionFireStart(goPos1));
    }
    System.Collections.IEnumerator ActionFireStart(Vector3 _goPos)
    {
        for (int _i = 0; _i < 3; _i++)
        {
            if (transform.localScale.x > 0)
            {
                // Facing right, _i of 0, 1, 2 puts spawns at x +4, +8, +12 and y +2.8.
                StartCoroutine(ActionFireCon(_goPos + new Vector3(4f * (_i + 1), 2.8f, 0)));
            }
            else
            {
                StartCoroutine(ActionFireCon(_goPos + new Vector3(-4 * (_i + 1), 2.8f, 0)));
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    System.Collections.IEnumerator ActionFireCon(Vector3 _goPos)
    {
        GameObject go = Instantiate(fireObjectList[2], _goPos, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1f, 1f);
        yield return 0;
    }
    public void ActionFire3()
    {
        Transform goPos = transform.Find("AttackPoint3");
        StartCoroutine(ActionFireStart2(goPos));
    }
    System.Collections.IEnumerator ActionFireStart2(Transform _goPos)
    {
        for (int _i = 0; _i < 3; _i++)
        {
            if (transform.localScale.x > 0)
            {
                // Each spawn rereads AttackPoint3's position, 0, 5 and 10 units along x facing
                // right.
                StartCoroutine(ActionFireCon2(_goPos.position  + new Vector3(5f * _i, 0, 0)));
            }
            else
            {
                StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(-4f * _i, 0, 0)));
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    System.Collections.IEnumerator ActionFireCon2(Vector3 _goPosVect)
    {
        GameObject go = Instantiate(fireObjectList[3], _goPosVect, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x * -5, 10f, 1f);
        yield return 0;
    }
    public void ActionFire4()
    {
        // The spawn is created at the character and moved straight after to the offset below.
        GameObject go = Instantiate(fireObjectList[4], transform.position, Quaternion.identity) as GameObject;
        if (transform.localScale.x > 0)
        {
            // Facing right, the effect sits 5.5 ahead and 4.5 above; the left branch mirrors only
            // x.
            go.transform.position = transform.position + new Vector3(5.5f, 4.5f, 0);
        }
        else
        {
            go.transform.position = transform.position + new Vector3(-5.5f, 4.5f, 0);
        }
        // Character x scale 1 gives (-13, 13, 13), and -1 gives (13, 13, 13).
        go.transform.localScale = new Vector3(transform.localScale.x * -13, 13f, 13f);
    }
}
