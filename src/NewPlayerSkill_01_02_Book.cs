/*
 * Spawns projectiles from fireObjectList at the child named AttackPoint. Each copy is mirrored by
 * the shooter's x scale and gets the shooter as ownwer. ActionFire uses slot 0 and ActionFireN
 * uses slot N, so the array needs five entries for ActionFire4, which spawns a larger copy.
 */
using UnityEngine;

public class NewPlayerSkill_01_02_Book : MonoBehaviour {

    // 총알 발사 오브젝트 리스트
    public GameObject[] fireObjectList;	// 적 Point

    // --------------------------------------------------------
    // ------------------   몬스터 AI 충알   ------------------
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
        // A y scale of 2 doubles the projectile's height for this pattern.
        go.transform.localScale = new Vector3(transform.localScale.x, 2, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 두 줄 발사
    public void ActionFire2() {
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
        // Two copies of slot 2, placed 1 unit above and 1 unit below the attack point.
        go.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y + 1.0f, attackPoint.position.z);
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;

        GameObject go1 = Instantiate(fireObjectList[2], attackPoint.position, Quaternion.identity) as GameObject;
        go1.transform.position = new Vector3(attackPoint.position.x, attackPoint.position.y - 1.0f, attackPoint.position.z);
        go1.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go1.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 몬스터 스킬
    public void ActionFire3() {
        // 공격 포인트 위치 받아오기
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[3], attackPoint.position, Quaternion.identity) as GameObject;
        go.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }

    // 몬스터 1번 스킬
    public void ActionFire4() {
        // 공격 포인트 위치 받아오기
        Transform attackPoint = transform.Find("AttackPoint");
        GameObject go = Instantiate(fireObjectList[4], attackPoint.position, Quaternion.identity) as GameObject;
        // Enlarged to 1.5 times the shooter's x scale and a y scale of 3, so a shooter with x
        // scale -1 gives (-1.5, 3, 1).
        go.transform.localScale = new Vector3(transform.localScale.x * 1.5f, 3, 1);
        go.GetComponent<NewFireBullet_Book>().ownwer = transform;
    }
}
