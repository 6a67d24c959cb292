/*
 * Spawns this character's projectiles. Each ActionFire method instantiates one prefab from
 * fireObjectList, places it at the child named AttackPoint, and reparents it under the stage
 * manager's WeaponLocation. It then mirrors the shot by the character's own x scale and marks the
 * character as the NewFireBullet ownwer. ActionFire2 fires a pair offset up and down. ActionFire4
 * also turns a named weapon-particle object, chosen by this object's tag, toward the facing side.
 * Start must have found the stage manager before any shot is fired.
 */
using UnityEngine;

public class NewPlayerSkill_01_01 : MonoBehaviour
{

    /// <summary>
    /// Prefabs by index: ActionFire through ActionFire4 use 0 to 4, so the array needs at least
    /// five entries, each with a NewFireBullet on its root.
    /// </summary>
    public GameObject[] fireObjectList;
    private NewStageGM newStageGM;

	// Use this for initialization
	void Start()
	{
	    // Looks up the stage manager once; every shot is parented under its WeaponLocation, so
	    // firing needs this lookup done.
	    newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();


	}
	public void ActionFire()
    {
        // AttackPoint is looked up by name on each shot, so it must be a direct child with exactly
        // that name.
        Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[0], attackPos_.position, Quaternion.identity) as GameObject;
        // Assigning parent this way keeps the spawn's world position; the scale set next is then
        // relative to WeaponLocation.
        go_.transform.parent = newStageGM.WeaponLocation;
        // Copying the character's x scale, sign included, mirrors the shot; for example, -1 flips
        // it horizontally.
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

	}
	public void ActionFire1()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[1], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        // Prefab 1 is stretched to twice the height.
        go_.transform.localScale = new Vector3(transform.localScale.x, 2.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

	}
	/// <summary>
	/// Two copies of prefab 2 are set 1 world unit above and 1 below AttackPoint. The positions are
	/// written after reparenting, so the offsets stay in world units.
	/// </summary>
	public void ActionFire2()
	{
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
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[4], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);

	    // The tag picks which named particle object to turn, normal or battle; any other tag turns
	    // neither. That object must be active in the scene to be found.
	    if (gameObject.tag == "Player")
	    {
		    // The y angle is 80 times the x scale, so 1 gives 80 degrees and -1 gives -80.
		    GameObject.Find("Player01_01_S4_Weapon_Particle").transform.localRotation = Quaternion.Euler(0.0f,transform.localScale.x * 80.0f,0.0f);
	    }
	    else if (gameObject.tag == "PlayerBattle")
	    {
		    GameObject.Find("BattlePlayer01_01_S4_Weapon_Particle").transform.localRotation = Quaternion.Euler(0.0f,transform.localScale.x * 80.0f,0.0f);
	    }
	    
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

    }
}
