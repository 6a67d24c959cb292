using UnityEngine;

public enum NewENEMYAISTS
{
    ACTIONSELECT,       // 다음 행동 선택
    WAIT,               // 대기
    RUNTOPLAYER,        // 플레이어에게 달려감
    JUMPTOPLAYER,       // 플레이어에게 점프
    ESCAPE,             // 도망
    RETURNTODOGPILE,    // 도그파일로 돌아감
    ATTACKONSIGHT,      // 보자마자 공격
    FREEZ,              // 아무것도 안 함
}

/// <summary>
/// Enemy AI base. Each physics step, while the enemy is alive and seen (on camera or inside the
/// player's enemy active zone), the current state runs in FixedUpdateAI; when the state's time is
/// up it goes back to ACTIONSELECT.
/// </summary>
public class NewEnemyMain : MonoBehaviour
{
    // NewStageGM 에서 설정하는 몬스터 수치
    public int enemyAttackNum;
    public int enemyAttackNum2;
    public int enemyAttackNum3;
    public int enemyDefenseNum;
    public int enemyExpNum;

    // NewEnemySprite 가 렌더링 때 켜고, Update 가 매 프레임 끈다
    [System.NonSerialized] public bool cameraEnabled = false;

    [System.NonSerialized] public NewEnemyController enemyCtrl;
    [System.NonSerialized] public GameObject player;
    [System.NonSerialized] public GameObject dogPile;

    [System.NonSerialized] public NewENEMYAISTS aiState = NewENEMYAISTS.ACTIONSELECT;
    [System.NonSerialized] public float aiActionTimeLength = 0.0f;
    protected float aiActionTimeStart = 0.0f;

    protected NewPlayerController playerCtrl;
    private float distanceToPlayerPrev = 0.0f;

    public virtual void Awake()
    {
        enemyCtrl = GetComponent<NewEnemyController>();
    }

    public virtual void Start()
    {
        player = NewPlayerController.GetGameObject();
        playerCtrl = player.GetComponent<NewPlayerController>();

        // The dog pile whose enemyList names this enemy.
        foreach (NewStageObject_DogPile pile in FindObjectsOfType<NewStageObject_DogPile>())
        {
            if (System.Array.IndexOf(pile.enemyList, gameObject) >= 0)
            {
                dogPile = pile.gameObject;
            }
        }
    }

    public virtual void Update()
    {
        cameraEnabled = false;
    }

    public virtual void FixedUpdate()
    {
        if (!enemyCtrl.activeSts) return;

        if (!cameraEnabled && !IsInActiveZone())
        {
            enemyCtrl.ActionMove(0.0f);
            return;
        }

        if (aiActionTimeStart + aiActionTimeLength < Time.fixedTime)
        {
            SetAIState(NewENEMYAISTS.ACTIONSELECT, 0.0f);
        }

        FixedUpdateAI();
    }

    // The zone corners are in the player's local space, without its scale (NewPlayerController.Awake).
    bool IsInActiveZone()
    {
        Vector3 a = player.transform.position + playerCtrl.enemyActiveZonePointA;
        Vector3 b = player.transform.position + playerCtrl.enemyActiveZonePointB;
        Vector3 p = transform.position;
        return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y;
    }

    public virtual void FixedUpdateAI()
    {
    }

    // 0..99, compared by the subclasses against their cumulative weights.
    public int SelectRandomAIState()
    {
        return Random.Range(0, 100);
    }

    public void SetAIState(NewENEMYAISTS sts, float t)
    {
        aiActionTimeStart = Time.fixedTime;
        aiActionTimeLength = t;
        SetCombatAIState(sts);
    }

    // Subclasses call this first, then set aiActionTimeLength per state.
    public virtual void SetCombatAIState(NewENEMYAISTS sts)
    {
        aiState = sts;
    }

    public float GetDistanePlayer()
    {
        return Mathf.Abs(player.transform.position.x - transform.position.x);
    }

    // Positive when the player is above.
    public float GetDistanePlayerY()
    {
        return player.transform.position.y - transform.position.y;
    }

    // True when the x distance changed by more than l since the last call.
    public bool IsChangeDistanePlayer(float l)
    {
        float d = GetDistanePlayer();
        bool rt = Mathf.Abs(distanceToPlayerPrev - d) > l;
        distanceToPlayerPrev = d;
        return rt;
    }
}
