/*
 * Spawns projectile prefabs for a player character's basic hit and skills, the last of which rains
 * three objects from above over time. Start caches NewStageGM, whose WeaponLocation parents every
 * clone, and must run before any spawn. The first four methods clone a fixed fireObjectList index
 * at the AttackPoint child and register this transform as owner. ActionFire4 hands a point 13
 * units overhead to ActionFireStart, which starts ActionFireCon three times 0.4 seconds apart.
 * Each ActionFireCon tilts its clone by facing and sets angle and owner on its NewFireBullet_01
 * children.
 */
using System.Collections;
using UnityEngine;

public class NewPlayerSkill_01_10 : MonoBehaviour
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

    //Bullet Generation 2
    //Skill Keep1
    public void ActionFire1()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[1], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // Double height along y, with the sign of x kept for facing: (1, 2, 1) or (-1, 2, 1).
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 2, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation 2
    //Skill1 
    public void ActionFire2()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[2], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // Pair offset: with the attack point at y=0, the clones sit at y=1 and y=-1.
        Clone_Bullet.transform.position = new Vector3(tr.position.x, tr.position.y + 1, tr.position.z);
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;

        var Clone_Bullet2 = Instantiate(fireObjectList[2], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet2.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet2.transform.position = new Vector3(tr.position.x, tr.position.y - 1, tr.position.z);
        Clone_Bullet2.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet2.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation 3
    //Skill2
    public void ActionFire3()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[3], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation 4
    //Skill3
    //Falling object and attack // CallMotion0106Controller
    public void ActionFire4()
    {
        // Computed once, so every drop of the volley uses the position the character had when the
        // skill fired.
        Vector3 _goPos = new Vector3(transform.position.x, transform.position.y+13, transform.position.z);

        StartCoroutine(ActionFireStart(_goPos));
    }

    //Bullet Generation 4
    //Skill3
    //Falling object and attack Auto Generation
    IEnumerator ActionFireStart(Vector3 _goPos)
    {
        // Three drops at 0, 0.4 and 0.8 seconds; disabling or destroying this object ends the
        // volley early.
        for (int _i= 0; _i<3; ++_i)
        {
            StartCoroutine(ActionFireCon(_goPos));
            yield return new WaitForSeconds(0.4f);
        }
    }

    //Bullet Generation 4
    //Skill3
    //Falling object and attack Generation Logic
    IEnumerator ActionFireCon(Vector3 _goPos)
    {
        var Clone_Bullet = Instantiate(fireObjectList[4], _goPos, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        // Facing right (x=1) tilts the clone -60 degrees about z, and facing left (x=-1) tilts it
        // 60.
        Clone_Bullet.transform.localRotation = Quaternion.Euler(0,0,transform.localScale.x*-60);

        // GetComponentsInChildren also returns a NewFireBullet_01 on the clone root itself, and by
        // default it skips inactive children.
        NewFireBullet_01[] _checkPlane = Clone_Bullet.GetComponentsInChildren<NewFireBullet_01>();
        
        foreach (NewFireBullet_01 m in _checkPlane)
        {
            // Right facing gives -60; anything else, including an x scale of 0, gives -120.
            if (transform.localScale.x > (0))
            {
                m.angle = (-60);
            }
            else
            {
                m.angle = (-120);
            }

            m.ownwer = transform;
        }

        // The spawn work already ran before this yield, when StartCoroutine first stepped the
        // coroutine.
        yield return 0;
       

      

    }

}
