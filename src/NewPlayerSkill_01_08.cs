/*
 * Spawns projectile prefabs for a player character's basic hit and four skills, one fireObjectList
 * index per method. Start caches the NewStageGM on the object tagged GameController, whose
 * WeaponLocation parents every clone, so Start must run before any spawn. Each clone starts at the
 * AttackPoint child, takes the sign of this object's x scale for facing and gets this transform as
 * owner. ActionFire3 also turns a separate particle object already in the scene, chosen by this
 * object's tag.
 */
using UnityEngine;

public class NewPlayerSkill_01_08 : MonoBehaviour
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
        // Find returns null when AttackPoint is missing, and the lines after it would then throw.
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
        // Doubled height: a player at x scale -1 gives the clone (-1, 2, 1).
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
        // The pair sits one unit above and one below the attack point.
        Clone_Bullet.transform.position = new Vector3(tr.position.x, tr.position.y+1, tr.position.z);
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

        // Only the Player and PlayerBattle tags have a particle to turn; any other tag leaves
        // rotation untouched. GameObject.Find searches active objects by name and returns null if
        // none matches.
        if(gameObject.tag == "Player")
        {
            // The yaw is 80 degrees when facing right (x=1) and -80 when facing left (x=-1).
            GameObject.Find("Player01_08_S3_Weapon_Particle").transform.localRotation = Quaternion.Euler(0, transform.localScale.x * (80), 0);
        }
        else if(gameObject.tag == "PlayerBattle")
        {
            GameObject.Find("BattlePlayer01_08_S3_Weapon_Particle").transform.localRotation = Quaternion.Euler(0, transform.localScale.x * (80), 0);
        }
        
        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }

    //Bullet Generation 4
    //Skill3
    public void ActionFire4()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[4], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }


}
