/*
 * Fires one group of NewFireBullet_01 bullets from the AttackPoint2 child, at once and without a
 * coroutine, and gives every bullet in it this boss as owner and its enemyAttackNum2 as damage.
 */
using UnityEngine;

public class NewEnemySkill_Boss_02 : MonoBehaviour {
    public GameObject[] fireObjectList;
    NewEnemyMain newEnemyMain;
    // Use this for initialization
    public void Awake () {
        // ActionFire reads enemyAttackNum2 through this reference, so it relies on Awake having
        // run first.
        newEnemyMain = gameObject.GetComponent<NewEnemyMain>();
    }

    public void ActionFire()
    {
        Transform _goPos = transform.Find("AttackPoint2");
        GameObject go = Instantiate(fireObjectList[0], _goPos.position, Quaternion.identity) as GameObject;

        // Random.Range(1, 3) gives 1 or 2, so the group lands one unit left of AttackPoint2 or
        // right on it, with roughly even odds.
        if( Random.Range(1, 3) == 1)
            go.transform.position = new Vector3(_goPos.position.x -1, _goPos.position.y, _goPos.position.z); 
        else
            go.transform.position = new Vector3(_goPos.position.x, _goPos.position.y, _goPos.position.z); 

        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localRotation = Quaternion.Euler(0, 0, -90);

        // Every NewFireBullet_01 under the spawned object is found here, so a prefab holding
        // several bullets sets them all up.
        NewFireBullet_01[] _newFireBullet = go.GetComponentsInChildren<NewFireBullet_01>();

        foreach(NewFireBullet_01 _newFireBullets in _newFireBullet )
        {
            _newFireBullets.ownwer = this.transform;
            _newFireBullets.enemyBulletAtk = newEnemyMain.enemyAttackNum2;
        }

    }

}
