/*
 * Spawns projectiles from fireObjectList: slots 0 to 3 at the child named AttackPoint, each
 * mirrored by the shooter's x scale and given the shooter as ownwer. ActionFire4 instead drops
 * three copies of slot 4 from a point 13 units above the shooter, using a coroutine that waits 0.4
 * seconds between them.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerSkill_01_03_Book : MonoBehaviour {

    // 총알 발사 오브젝트 리스트
    public GameObject[] fireObjectList;	// 적 Point

    // --------------------------------------------------------
    // ------------------   몬스터 AI 총알   ------------------
    // --------------------------------------------------------

    // 1번 총알
    public void ActionFire() {
        // 공격 포인트 위치 받아오기
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[0], attackPoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 2번 총알
    public void ActionFire1() {
        // 공격 포인트 위치 받아오기
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[1], attackPoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 2, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 두 줄 발사
    public void ActionFire2() {
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
        go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;

        GameObject go1 = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
        go1.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y - 1.0f, attackPoint.position.z);
        go1.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go1.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 몬스터 스킬

    // 던지기
    public void ActionFire3() {
        // 공격 포인트 위치 받아오기
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[3], attackPoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 내려찍기
    public void ActionFire4() {
        // The position is captured once, so all three drops fall from the same spot even if the
        // shooter moves meanwhile.
        Vector3 goPos = new Vector3(transform.position.x, transform.position.y + 13.0f, transform.position.z);
        StartCoroutine(ActionFireStart(goPos));
    }

    IEnumerator ActionFireStart(Vector3 _goPos) {
        // Spawns happen at about 0, 0.4 and 0.8 seconds, and facing is read again for each spawn.
        for (int i = 0; i < 3; ++i) {
            StartCoroutine(ActionFireCon(_goPos));
            yield return new WaitForSeconds(0.4f);
        }
    }

    IEnumerator ActionFireCon(Vector3 _goPos) {
        GameObject go = Instantiate(fireObjectList[4], _goPos, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        // Tilts the drop by -60 degrees about Z when the x scale is 1 and by +60 when it is -1.
        go.transform.localRotation = Quaternion.Euler(0, 0, transform.localScale.x * -60);

        NewFireBullet_01_Book[] newFireBullets = go.GetComponentsInChildren<NewFireBullet_01_Book>();

        // Every NewFireBullet_01_Book in the spawned hierarchy gets angle -60 when the x scale is
        // positive and -120 otherwise, two values symmetric about -90, and the shooter as ownwer.
        foreach (NewFireBullet_01_Book newFireBullet in newFireBullets) {
            if (transform.localScale.x > 0.0f) {
                newFireBullet.angle = -60.0f;
            } else {
                newFireBullet.angle = -120.0f;
            }
            newFireBullet.ownwer = transform;
        }

        // All the spawning above runs during the StartCoroutine call itself; this single yield
        // only ends the coroutine.
        yield return 0;
    }
}
