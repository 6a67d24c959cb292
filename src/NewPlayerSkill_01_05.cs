/*
 * Spawns projectile prefabs for one player character's basic hit and four skills, one public
 * method per slot of fireObjectList (index 0 for the hit, 1 to 4 for the skills). Start must run
 * first, since it caches the NewStageGM found on the object tagged GameController, and every spawn
 * method parents its clone under that manager's WeaponLocation. Each method takes its spawn point
 * from the child named AttackPoint, copies the sign of this object's x scale onto the clone so it
 * faces the same way, and hands this transform to the clone's NewFireBullet as its owner.
 */
using UnityEngine;

public class NewPlayerSkill_01_05 : MonoBehaviour
{
    /// <summary>
    /// Prefabs indexed by skill slot; it needs at least five entries, because ActionFire4 reads
    /// index 4.
    /// </summary>
    public GameObject[] fireObjectList;

    private NewStageGM newStageGM;

    private void Start()
    {
        // The lookup result is dereferenced directly, so this throws if no object carries the
        // GameController tag.
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();    
    }

    //Bullet Generation
    //Player HIt Attack
    public void ActionFire()
    {
        // Find returns null when no child is named AttackPoint, and the next line would then
        // throw.
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[0], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        // Assigning parent keeps the world position, so this scale is relative to WeaponLocation;
        // a player at x scale -1 gives a clone of (-1, 1, 1).
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        // The owner is the character's own transform, not the attack point.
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
        // The two clones sit 2 units apart vertically: with AttackPoint at y=3 they land at y=4
        // and y=2.
        Clone_Bullet.transform.position = new Vector3(tr.position.x , tr.position.y+1, tr.position.z);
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
    public void ActionFire4()
    {
        Transform tr = transform.Find("AttackPoint");

        var Clone_Bullet = Instantiate(fireObjectList[4], tr.position, Quaternion.identity) as GameObject;
        Clone_Bullet.transform.parent = newStageGM.WeaponLocation;
        Clone_Bullet.transform.localScale = new Vector3(transform.localScale.x, 1, 1);

        Clone_Bullet.GetComponent<NewFireBullet>().ownwer = transform;
    }
}
