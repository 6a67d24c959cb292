/*
 * Spawns this character's projectiles. Shots 0 to 3 each instantiate one fireObjectList prefab at
 * the AttackPoint child, parent it under the stage manager's WeaponLocation, mirror it by the
 * character's x scale and set its NewFireBullet ownwer. ActionFire4 works differently: it fires
 * three timed volleys of prefab 4 from a point above the character. Each volley is tilted toward
 * the facing side, and every NewFireBullet_01 inside it gets a matching angle and the owner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewPlayerSkill_01_03 : MonoBehaviour
{

    /// <summary>
    /// Indices 0 to 4 are used; prefabs 0 to 3 need NewFireBullet on the root, and prefab 4 carries
    /// NewFireBullet_01 components.
    /// </summary>
    public GameObject[] fireObjectList;
    private NewStageGM newStageGM;

	// Use this for initialization
	void Start()
	{
	    // WeaponLocation from this manager is needed by every shot, so firing needs Start to have
	    // run.
	    newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
	}
	public void ActionFire()
    {
        Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[0], attackPos_.position, Quaternion.identity) as GameObject;
        // Reparenting keeps the world position; the scale below is then local to WeaponLocation.
        go_.transform.parent = newStageGM.WeaponLocation;
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

	}
	public void ActionFire1()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[1], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        // Prefab 1 is drawn at double height.
        go_.transform.localScale = new Vector3(transform.localScale.x, 2.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;
	}
	public void ActionFire2()
	{
	    // Two copies of prefab 2 are set 1 world unit above and 1 below AttackPoint, positioned
	    // after reparenting.
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject goUp_ = Instantiate(fireObjectList[2], attackPos_.position , Quaternion.identity) as GameObject;
        goUp_.transform.parent = newStageGM.WeaponLocation;
        goUp_.transform.position = new Vector3(attackPos_.position.x, attackPos_.position.y + 1.0f ,attackPos_.position.z);
        goUp_.transform.localScale = new Vector3 (transform.localScale.x, 1.0f, 1.0f);
	    goUp_.GetComponent<NewFireBullet>().ownwer = transform;
        GameObject goDown_ = Instantiate(fireObjectList[2], attackPos_.position, Quaternion.identity) as GameObject;
        goDown_.transform.parent = newStageGM.WeaponLocation;
        goDown_.transform.position = new Vector3(attackPos_.position.x, attackPos_.position.y - 1.0f, attackPos_.position.z);
        goDown_.transform.localScale = new Vector3 (transform.localScale.x, 1.0f, 1.0f);
        goDown_.GetComponent<NewFireBullet>().ownwer = transform;
    }
	public void ActionFire3()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[3], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;
    }
	public void ActionFire4()
	{
	    // Ignores AttackPoint and fires from 13 units above the character's own position, fixed at
	    // the moment of this call.
	    Vector3 shootingPos_ = new Vector3(transform.position.x, transform.position.y + 13f, transform.position.z);
        StartCoroutine(ActionFireStart(shootingPos_));

    }

    /// <summary>
    /// Starts volleys at 0, 0.4 and 0.8 seconds, all from the same stored point even if the
    /// character moves. Volleys not yet started are lost if this GameObject is deactivated.
    /// </summary>
    IEnumerator ActionFireStart(Vector3 _goPos)
    {
        for (int i = 0; i < 3; i++)
        {
            StartCoroutine(ActionFireCon(_goPos));
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// All the work happens before the single yield, so each volley appears in the frame it is
    /// started.
    /// </summary>
    IEnumerator ActionFireCon(Vector3 _goPos)
    {
        GameObject go_ = Instantiate(fireObjectList[4], _goPos, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);
        // The z tilt is -60 times the x scale, so 1 gives -60 degrees and -1 gives 60.
        go_.transform.localRotation = Quaternion.Euler(0.0f,0.0f,transform.localScale.x * -60.0f);
        
        
        // GetComponentsInChildren also includes the root, so a NewFireBullet_01 there is set too.
        NewFireBullet_01[] newFireBullets = go_.GetComponentsInChildren<NewFireBullet_01>();
        foreach (NewFireBullet_01 newFireBullet in newFireBullets)
        {
            // A positive x scale gives -60 and anything else, zero included, gives -120. The two
            // angles mirror each other about -90.
            if (transform.localScale.x > 0.0f)
            {
                newFireBullet.angle = -60.0f;
            }
            else
            {
                newFireBullet.angle = -120.0f;
            }

            newFireBullet.ownwer = transform;
        }

        yield return 0;
    }

}
