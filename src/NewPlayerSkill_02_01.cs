/*
 * Spawns attack objects for a player character, some at once and some as timed sequences placed by
 * facing. Start caches NewStageGM, whose WeaponLocation parents all clones, so it must run before
 * any spawn method. ActionFire and ActionFire1 clone at the AttackPoint child and set this
 * transform as owner. ActionFire2 and ActionFire3 start coroutines that spawn three clones 0.5
 * seconds apart at growing distances ahead. ActionFire4 places one large clone beside the
 * character.
 */
using UnityEngine;
using System.Collections;
using System;

public class NewPlayerSkill_02_01 : MonoBehaviour
{

    public GameObject[] fireObjectList;
    private NewStageGM newStageGM;
    private void Start()
    {
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
    }
    //Bullet Generation
    //Player HIt Attack
    public void ActionFire()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[0], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation
    //Skill Keep1
    public void ActionFire1()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[1], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // Half height: x scale -1 gives (-1, 0.5, 1).
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 0.5f, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation
    //Skill1 
    public void ActionFire2()
    {
        // The position is copied now, so the three strikes are laid out from where the character
        // stood when this was called.
        Vector3 _goPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

        StartCoroutine(ActionFireStart(_goPos));
    }

    //Position creation depending on whether the player faces left or right
    IEnumerator ActionFireStart(Vector3 _goPos)
    {
        for (int _i = 0; _i < 3; ++_i)
        {
            // Facing is rechecked at each step, so turning mid-sequence sends later strikes the
            // other way. Offsets when facing right are (4, 2.8), (8, 2.8) and (12, 2.8).
            if (transform.localScale.x > (0))
            {
                StartCoroutine(ActionFireCon(_goPos + new Vector3(4 * (_i + 1), 2.8f, 0)));
            }
            else
            {
                StartCoroutine(ActionFireCon(_goPos + new Vector3(-4 * (_i + 1), 2.8f, 0)));
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    //Bullet Generation
    //Skill2
    IEnumerator ActionFireCon(Vector3 _goPos)
    {
        var Clone_Bullet = Instantiate(fireObjectList[2], _goPos, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        yield return 0;
    }

    //Bullet Generation
    //Skill3
    public void ActionFire3()
    {
        Transform tr = transform.Find("AttackPoint3");

        // The Transform itself is passed, so each step reads AttackPoint3's current position and
        // the line follows the character as it moves.
        StartCoroutine(ActionFireStart2(tr));
    }

    //Set the player's direction to the left or right to determine where to create the object
    IEnumerator ActionFireStart2(Transform _goPos)
    {
        for (int _i = 0; _i < 3; ++_i)
        {
            if(transform.localScale.x > (0))
            {
                // Facing right spaces the clones 5 units apart (0, 5, 10); facing left spaces them
                // only 4 apart (0, -4, -8).
                StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(5 * _i, 0, 0)));
            }
            else
            {
                StartCoroutine(ActionFireCon2(_goPos.position + new Vector3(-4 * _i, 0, 0)));
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    //Bullet Generation3
    //Skill 3 Action
    IEnumerator ActionFireCon2(Vector3 _goPosVect)
    {
        var Clone_Bullet = Instantiate(fireObjectList[3], _goPosVect, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // Mirrored and enlarged: x scale 1 gives (-5, 10, 1).
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x*(-5), 10, 1);
        yield return 0;
    }

    //Bullet Generation4 Skill4
    //The skill to be used after transforming
    public void ActionFire4()
    {
        // Spawned at the character, then moved 7 units ahead and 2.5 up once it is parented.
        var Clone_Bullet = Instantiate(fireObjectList[4], transform.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;

        if (transform.localScale.x > (0))
        {
            Clone_Bullet.transform.position = transform.position + new Vector3((7), 2.5f, 0);
        }
        else
        {
            Clone_Bullet.transform.position = transform.position + new Vector3((-7), 2.5f, 0);
        }

        // Flipped against facing at 20 times size: x scale 1 gives (-20, 20, 20).
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x*(-20), 20, 20);
    }
  

}
