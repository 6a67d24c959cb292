/*
 * Spawns this character's projectiles. Each ActionFire method takes one prefab from fireObjectList
 * by index, places it at the AttackPoint child, and parents it under the stage manager's
 * WeaponLocation. It then mirrors the shot by the character's x scale and sets the character as
 * the NewFireBullet ownwer. ActionFire2 fires a pair 1 unit above and below, and ActionFire4 fires
 * an enlarged shot.
 */
using UnityEngine;

public class NewPlayerSkill_01_02 : MonoBehaviour
{

    /// <summary>
    /// Indices 0 to 4 are read, so at least five prefabs are needed, each with NewFireBullet on its
    /// root.
    /// </summary>
    public GameObject[] fireObjectList;
    private NewStageGM newStageGM;

	// Use this for initialization
	void Start()
	{
	    // The stage manager found here supplies WeaponLocation for every shot, so Start must have
	    // run before firing.
	    newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();


	}
	public void ActionFire()
    {
        Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[0], attackPos_.position, Quaternion.identity) as GameObject;
        // Reparenting keeps the world position; the local scale below is set after it.
        go_.transform.parent = newStageGM.WeaponLocation;
        // The character's x-scale sign carries over, so a negative scale faces the shot the other
        // way.
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

	}
	public void ActionFire1()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[1], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        // Prefab 1 is twice as tall as the others.
        go_.transform.localScale = new Vector3(transform.localScale.x, 2.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;
	}
	public void ActionFire2()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject goUp_ = Instantiate(fireObjectList[2], attackPos_.position , Quaternion.identity) as GameObject;
        goUp_.transform.parent = newStageGM.WeaponLocation;
        // Offsets are applied after reparenting, in world units: one shot is raised by 1 here and
        // its twin is lowered by 1 below.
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
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[4], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        // Prefab 4 is widened by 1.5 in x, keeping the sign of the character's scale, and
        // stretched to 3 in y; for example, an x scale of -1 gives -1.5.
        go_.transform.localScale = new Vector3(transform.localScale.x * 1.5f , 3.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

    }

}
