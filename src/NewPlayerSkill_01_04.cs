/*
 * Spawns this character's projectiles. Each ActionFire method instantiates one fireObjectList
 * prefab at the child named AttackPoint, parents it under the stage manager's WeaponLocation,
 * mirrors it by the character's x scale and sets the character as its NewFireBullet ownwer.
 * ActionFire2 fires a pair 1 unit above and below. ActionFire4 fires an enlarged shot and turns a
 * named weapon-particle object, picked by this object's tag, toward the facing side.
 */
using UnityEngine;

public class NewPlayerSkill_01_04 : MonoBehaviour
{

    /// <summary>
    /// Five prefabs at indices 0 to 4 are read, each needing NewFireBullet on its root.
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
        // Reparenting keeps the world position; the scale set next is relative to WeaponLocation.
        go_.transform.parent = newStageGM.WeaponLocation;
        // Copying the x scale, sign included, mirrors the shot when the character's scale is
        // negative.
        go_.transform.localScale = new Vector3(transform.localScale.x, 1.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;

	}
	public void ActionFire1()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject go_ = Instantiate(fireObjectList[1], attackPos_.position, Quaternion.identity) as GameObject;
        go_.transform.parent = newStageGM.WeaponLocation;
        // Prefab 1 is spawned at twice the height.
        go_.transform.localScale = new Vector3(transform.localScale.x, 2.0f, 1.0f);
	    go_.GetComponent<NewFireBullet>().ownwer = transform;
	}
	public void ActionFire2()
	{
	    Transform attackPos_ = transform.Find("AttackPoint");
        GameObject goUp_ = Instantiate(fireObjectList[2], attackPos_.position , Quaternion.identity) as GameObject;
        goUp_.transform.parent = newStageGM.WeaponLocation;
        // Offsets are set after reparenting, in world units: this copy sits 1 above AttackPoint
        // and the next one 1 below.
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
        // Width is 1.5 times the x scale and height is 3; for example, an x scale of 1 gives 1.5
        // and -1 gives -1.5.
        go_.transform.localScale = new Vector3(transform.localScale.x * 1.5f , 3.0f, 1.0f);

        // Only the tags "Player" and "PlayerBattle" turn a particle object, each its own named
        // one, and that object must be active to be found. The y angle is 80 times the x scale, so
        // 80 or -80 degrees.
        if (gameObject.tag == "Player")
        {
            GameObject.Find("Player01_04_S4_Weapon_Particle").transform.localRotation = Quaternion.Euler(0.0f,transform.localScale.x * 80.0f,0.0f);
        }else if (gameObject.tag == "PlayerBattle")
        {
            GameObject.Find("BattlePlayer01_04_S4_Weapon_Particle").transform.localRotation = Quaternion.Euler(0.0f,transform.localScale.x * 80.0f,0.0f);
        }
        
        
        go_.GetComponent<NewFireBullet>().ownwer = transform;

    }

}
