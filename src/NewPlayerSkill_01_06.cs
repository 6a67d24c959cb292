/*
 * Spawns projectile prefabs for a player character's basic hit and four skills, each method taking
 * one fixed index of fireObjectList. The NewStageGM cached in Start supplies WeaponLocation, the
 * parent of every clone, so no spawn method may run before Start. Clones appear at the AttackPoint
 * child and copy the sign of this object's x scale for facing. All of them except the top branch
 * of ActionFire4 name this transform as owner on their NewFireBullet.
 */
using UnityEngine;

public class NewPlayerSkill_01_06 : MonoBehaviour
{
    /// <summary>
    /// Needs five prefabs; both branches of ActionFire4 share index 4.
    /// </summary>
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
        // The spawn point is read on every call, so it follows the child as the character moves.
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
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation 2
    //Skill1
    public void ActionFire2()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[2], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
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
    //1=Bottom, 2=Top
    public void ActionFire4(int _dir)
    {
        // Only 1 selects the bottom path; any other value, not just 2, takes the else branch.
        if(_dir == 1)
        {
            Transform tr = transform.Find("AttackPoint");
        
             var Clone_Bullet = Instantiate(fireObjectList[4], tr.position, Quaternion.identity) as GameObject;
             Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
             Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        
             Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
        }
        else
        {
            // The top variant spawns at AttackPoint4 and negates the x scale, so a player facing
            // right (x=1) gets a clone at x=-1, pointing opposite to the bottom shot.
            Transform tr = transform.Find("AttackPoint4");
        
             var Clone_Bullet = Instantiate(fireObjectList[4], tr.position, Quaternion.identity) as GameObject;
             Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
             Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x*(-1), 1, 1);
        
             Clone_Bullet.GetComponent<NewFireBullet>().ownwer = Clone_Bullet.transform;
        }

      

    }
}
