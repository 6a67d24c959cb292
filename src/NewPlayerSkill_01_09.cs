/*
 * Spawns projectile prefabs for a player character's basic hit and four skills, each method
 * reading one fixed index of fireObjectList. Start caches NewStageGM from the object tagged
 * GameController, and each clone is parented under its WeaponLocation, so spawns need Start done
 * first. Clones copy the sign of this object's x scale for facing and take this transform as
 * owner. ActionFire4 alone uses a different anchor and a larger scale.
 */
using UnityEngine;

public class NewPlayerSkill_01_09 : MonoBehaviour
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
        // Looked up on each call, so the spawn tracks the child's current world position.
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[0], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // This scale is relative to WeaponLocation, since the clone is now its child.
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
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation
    //Skill1
    public void ActionFire2()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[2], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation
    //Skill2
    public void ActionFire3()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[3], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation
    //Skill3
    public void ActionFire4()
    {
        // The last skill anchors on AttackPoint4, a different child from the one the other methods
        // use.
        Transform tr = transform.Find("AttackPoint4");

        var Clone_Bullet = Instantiate(fireObjectList[4], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // Enlarged shot that keeps facing: x scale 1 yields (3, 4, 1), and -1 yields (-3, 4, 1).
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x*3, 4, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }




}
