/*
 * AI for the battle player. Each physics step, once battle info is ready and isFirstStory is at
 * least 1, it either stands still when the player is dead in battle mode or looks for a target.
 * The search first backs away from the object tagged "Player" when it is horizontally too close.
 * Otherwise it raycasts ahead, and in some cases behind, for a collider tagged "PlayerBody". A
 * target within 12 units is attacked with the highest ready skill, and each skill is locked until
 * its cooldown coroutine finishes.
 */
using System.Collections;
using UnityEngine;

public class NewPlayerBattleMain_01_01 : NewPlayerBattleMain
{
    public Transform RayPoint_L;

    public Transform RayPoint_R;

    /// <summary>
    /// Ready flags by attack: index 0 is the normal attack and 1..4 are skills S1 to S4.
    /// </summary>
    protected bool[] _isSkillAttackOk = new bool[]
    {
		true,
		true,
		true,
		true,
		true
    };

    protected bool _isAttackOk;

    private GameObject RealPlayerObj;

    public override void Start()
    {
        base.Start();
        for (int i = 0; i < this._isSkillAttackOk.Length; i++)
        {
            this._isSkillAttackOk[i] = true;
        }
        RealPlayerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
    }

    public override void FixedUpdateAI()
    {
        if (this.newStageGM._isBattlePlayerInfoComplete)
        {
            if ((int)newStageGM.isFirstStory >= 1)
            {
                if (GMNewItemSelect._pssModeName == "battle")
                {
                    if (newStageGM._isPlayerDead)
                    {
                        this.playerCtrl.ActionMove(0f);
                    }
                    else
                    {
                        TargetSearchAndAction();
                    }
                }
                else
                {
                    TargetSearchAndAction();
                }
            }
            else
            {
                this.playerCtrl.ActionMove(0f);
            }
        }
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so slow motion also lengthens cooldowns.
    /// </summary>
    private IEnumerator AttackSkillDelayTime(int _kind, int _playTime)
    {
        yield return new WaitForSeconds((float)_playTime);
        this._isSkillAttackOk[_kind] = true;
        yield break;
    }
    private void TargetSearchAndAction()
    {
        // Distance ignores y and z, so an object at (3, 5) counts as 0.3 away from one at (3.3,
        // -2) and triggers a move away.
        if (GetDistanePlayerX(this.RealPlayerObj.transform.position) < 0.5f)//플레이어와 너무 가까우면..
        {
            PlayerActionProcess2(this.RealPlayerObj);
            return;
        }

        // The ray has no length limit and reports only the first collider it hits. Both rays flip
        // when dir is negative, so "R" always looks ahead and "L" behind.
        RaycastHit2D playerBodyObj = Physics2D.Raycast((Vector2)this.RayPoint_R.position, Vector2.right);
        if (this.playerCtrl.dir < 0f)
        {
            playerBodyObj = Physics2D.Raycast((Vector2)this.RayPoint_R.position, Vector2.left);
        }

        if (playerBodyObj.collider != null)
        {
            if (playerBodyObj.collider.tag == "PlayerBody")
            {
                PlayerActionProcess(playerBodyObj);
                return;
            }
            else
            {
                // The rear ray is cast only when the front ray hit some other collider. When the
                // front ray hits nothing, the step ends with no action.
                RaycastHit2D playerBodyObj2 = Physics2D.Raycast((Vector2)this.RayPoint_L.position, Vector2.left);
                if (this.playerCtrl.dir < 0f)
                {
                    playerBodyObj2 = Physics2D.Raycast((Vector2)this.RayPoint_L.position, Vector2.right);
                }
                if (playerBodyObj2.collider != null && playerBodyObj2.collider.tag == "PlayerBody")
                {
                    PlayerActionProcess(playerBodyObj2);
                    return;
                }
            }
        }
    }
    private float GetDistanePlayerX(Vector3 _targetPos)
    {
        Vector3 originPos = base.transform.position;
        Vector3 targetPos = _targetPos;

        originPos.y = 0f;
        originPos.z = 0f;
        targetPos.y = 0f;
        targetPos.z = 0f;

        return Vector3.Distance(originPos, targetPos);
    }
    private void PlayerActionProcess(RaycastHit2D TargetEnemy)
    {
        this.playerCtrl.ActionLookup(TargetEnemy.transform.gameObject, 0.1f);    // 타켓 방향보기 //

        // The two branches meet at 12 units: at 12 or closer it attacks, beyond that it moves to
        // within 12.
        if (GetDistanePlayerX(TargetEnemy.transform.position) <= 12)
        {
            this.PlayerAttack();
        }
        else if (GetDistanePlayerX(TargetEnemy.transform.position) > 12)
        {
            this.playerCtrl.ActionMoveToNear(TargetEnemy.transform.gameObject, 12f);
        }
    }
    private void PlayerActionProcess2(GameObject TargetEnemy)
    {
        this.playerCtrl.ActionMoveToFar(TargetEnemy.transform.gameObject, 1f);  
    }
    /// <summary>
    /// Stops movement, then fires the first ready attack from S4 down to the normal attack, which
    /// has a fixed one-second cooldown. With everything ready, successive calls fire S4, S3, S2,
    /// S1, then the normal attack, and a call with none ready does nothing besides stopping.
    /// </summary>
    private void PlayerAttack()
    {
        this.playerCtrl.ActionMove(0f);
        if (this._isSkillAttackOk[4])
        {
            this._isSkillAttackOk[4] = false;
            base.StartCoroutine(this.AttackSkillDelayTime(4, this._atkS4Time));
            this.playerCtrl.ActionSkillAttack04();
        }
        else if (this._isSkillAttackOk[3])
        {
            this._isSkillAttackOk[3] = false;
            base.StartCoroutine(this.AttackSkillDelayTime(3, this._atkS3Time));
            this.playerCtrl.ActionSkillAttack03();
        }
        else if (this._isSkillAttackOk[2])
        {
            this._isSkillAttackOk[2] = false;
            base.StartCoroutine(this.AttackSkillDelayTime(2, this._atkS2Time));
            this.playerCtrl.ActionSkillAttack02();
        }
        else if (this._isSkillAttackOk[1])
        {
            this._isSkillAttackOk[1] = false;
            base.StartCoroutine(this.AttackSkillDelayTime(1, this._atkS1Time));
            this.playerCtrl.ActionSkillAttack01();
        }
        else if (this._isSkillAttackOk[0])
        {
            this._isSkillAttackOk[0] = false;
            base.StartCoroutine(this.AttackSkillDelayTime(0, 1));
            this.playerCtrl.ActionAttack();
        }
    }
}
