/*
 * Fires two groups of NewFireBullet_01 bullets from the AttackPoint2 child, each at its own random
 * sideways offset. ActionFire captures the point and starts ActionFireStart, which starts
 * ActionFireCon for each group in turn. Each bullet takes this boss as owner and its
 * enemyAttackNum2 as damage.
 */
using UnityEngine;
using System.Collections;

public class NewEnemySkill_Boss_01_02 : MonoBehaviour {
    public GameObject[] fireObjectList;
    NewEnemyMain newEnemyMain;
    // Use this for initialization
    public void Awake () {
        newEnemyMain = gameObject.GetComponent<NewEnemyMain>();
    }

    public void ActionFire()
    {
        // The position is read once, so the second group fires from where AttackPoint2 was at this
        // call even if the boss has moved.
        Vector3 _goPos = transform.Find("AttackPoint2").position;
        StartCoroutine(ActionFireStart(_goPos));
    }

    IEnumerator ActionFireStart(Vector3 _goPos)
    {
        // Two passes: the first group appears at once and the second 0.2 seconds later.
        for(int _i =0; _i<2; _i++ )
        {
            StartCoroutine(ActionFireCon(_goPos));
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator ActionFireCon(Vector3 _goPos)
    {
         GameObject go = Instantiate(fireObjectList[0], _goPos, Quaternion.identity) as GameObject;

         // Integer Random.Range excludes 6, so the roll is 1 to 5 and shifts x by -2 to +2; each
         // group rolls alone, so both can land at the same x.
         switch( Random.Range(1, 6) )
         {
             case 1: 
                 go.transform.position = new Vector3(_goPos.x -2, _goPos.y, _goPos.z); 
                 break;
                 case 2: 
                 go.transform.position = new Vector3(_goPos.x -1, _goPos.y, _goPos.z); 
                 break;
                 case 3: 
                 go.transform.position = new Vector3(_goPos.x , _goPos.y, _goPos.z); 
                 break;
                 case 4: 
                 go.transform.position = new Vector3(_goPos.x + 1, _goPos.y, _goPos.z); 
                 break;
                 case 5: 
                 go.transform.position = new Vector3(_goPos.x +2 , _goPos.y, _goPos.z); 
                 break;
         }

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

        // All the work happens before this yield; the coroutine only waits a frame and ends.
        yield return 0;
    }
}
