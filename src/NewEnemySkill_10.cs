/*
 * Fires one shrunken NewFireBullet from the AttackPoint child and gives it this enemy's
 * enemyAttackNum as damage.
 */
using UnityEngine;

public class NewEnemySkill_10 : MonoBehaviour {
    public GameObject[] fireObjectList;
    NewEnemyMain newEnemyMain;
    // Use this for initialization
    public void Awake () {
        // ActionFire reads enemyAttackNum through this reference, so it relies on Awake having run
        // and on a NewEnemyMain sitting on the same object.
        newEnemyMain = gameObject.GetComponent<NewEnemyMain>();
    }

    public void ActionFire()
    {
        Transform _goPos = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[0], _goPos.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        go.GetComponent<NewFireBullet>().ownwer = this.transform;
        go.GetComponent<NewFireBullet>().enemyBulletAtk = newEnemyMain.enemyAttackNum;

    }
}
