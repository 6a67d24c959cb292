/*
 * Spawns one copy of fireObjectList[0] at the child named AttackPoint, at double scale, and
 * records this enemy's transform as its owner.
 */
using UnityEngine;

public class NewEnemySkill_03 : MonoBehaviour {
    public GameObject[] fireObjectList;

    public void ActionFire()
    {
        Transform _goPos = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[0], _goPos.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(2, 2, 2);
        go.GetComponent<NewFireBullet>().ownwer = this.transform;

    }
}
