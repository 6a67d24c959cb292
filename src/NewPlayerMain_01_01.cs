/*
 * Drives one character automatically when auto-skill is on. Each FixedUpdateAI tick first checks
 * the stage manager's gates. TargetSearchAndAction then casts rays from RayPoint_R and RayPoint_L
 * to find an enemy or battle-opponent body. PlayerActionProcess turns toward that body and either
 * closes in or attacks once the horizontal gap is 12 or less. PlayerAttack presses one skill
 * button in a fixed priority order, and the TimeDelay coroutine shares the _isAttackOk flag with
 * it, so at most one press happens per second. With auto-skill off, control goes to
 * PlayerManualPlay.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NewPlayerMain_01_01 : NewPlayerMain
{
    /// <summary>
    /// Ray origins. The R point's ray points the way playerCtrl.dir faces and the L point's ray
    /// points the other way; both flip when dir is negative.
    /// </summary>
    public Transform RayPoint_L;
    public Transform RayPoint_R;
    protected bool _canSkill_01;
    protected bool _canSkill_02;
    protected bool _canSkill_03;
    protected bool _canSkill_04;
    /// <summary>
    /// Attack cooldown gate. TimeDelay clears it when a button is pressed and sets it again after
    /// the delay. It starts true so the first attack is not held back.
    /// </summary>
    protected bool _isAttackOk;

    public override void Start()
    {
        base.Start();
        _canSkill_01 = true;
        _canSkill_02 = true;
        _canSkill_03 = true;
        _canSkill_04 = true;
        _isAttackOk = true;
    }


    public override void FixedUpdateAI()
    {
        // Nothing at all happens here until the stage manager reports that player info is
        // complete.
        if (newStageGM._isPlayerInfoComplete)
        {
            if (newStageGM._isAutoSkill)
            {
                // Auto play runs only while isFirstStory is at least 1 and enemyObjIndex is below
                // 6; otherwise the character is held still with a zero move.
                if (newStageGM.isFirstStory >= 1 && newStageGM.enemyObjIndex < 6)
                {
                    // A dead player stops the search only in the "battle" mode; in any other mode
                    // the search runs without looking at _isPlayerDead.
                    if (GMNewItemSelect._pssModeName == (ObscuredString)"battle")
                    {
                        if (newStageGM._isPlayerDead)
                        {
                            playerCtrl.ActionMove(0.0f);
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
                    playerCtrl.ActionMove(0.0f);
                }
            }
            else
            {
                PlayerManualPlay();
            }
            
        }
        
        
    }

    /// <summary>
    /// Casts the forward ray first. The backward ray is cast only when the forward ray hits a
    /// collider that lacks a target tag. If the forward ray hits nothing, nothing is done this
    /// tick, even with a target behind.
    /// </summary>
    private void TargetSearchAndAction()
    {
        RaycastHit2D RayStart_R = Physics2D.Raycast(RayPoint_R.position,Vector2.right);
        if (playerCtrl.dir < 0.0f)
        {
            RayStart_R = Physics2D.Raycast(RayPoint_R.position,Vector2.left);   
        }

        if (RayStart_R.collider != null)
        {
            // Only the first collider along the ray is tested, so any other object lying in
            // between hides a target further on.
            if (RayStart_R.collider.tag == "EnemyBody" || RayStart_R.collider.tag == "PlayerBodyBattle")
            {
                PlayerActionProcess(RayStart_R);
            }
            else
            {
                RaycastHit2D RayStart_L = Physics2D.Raycast(RayPoint_L.position,Vector2.left);
                if (playerCtrl.dir < 0.0f)
                {
                    RayStart_L = Physics2D.Raycast(RayPoint_L.position,Vector2.right);   
                }
                
                if (RayStart_L.collider != null)
                {
                    if (RayStart_L.collider.tag == "EnemyBody" || RayStart_L.collider.tag == "PlayerBodyBattle")
                    {
                        PlayerActionProcess(RayStart_L);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Measures horizontal distance only. Zeroing y and z on both copies makes Vector3.Distance
    /// equal the absolute x difference; for example, player x 3 and target x -9 give 12.
    /// </summary>
    float GetDistanePlayerX(Vector3 _targetPos)
    {
        Vector3 playerPos_ = transform.position;
     
        Vector3 targetPos_ = _targetPos;
        playerPos_.y = 0.0f;
        playerPos_.z = 0.0f;
        targetPos_.y = 0.0f;
        targetPos_.z = 0.0f;
        return Vector3.Distance(playerPos_, targetPos_);
    }

    /// <summary>
    /// Faces the hit object on every call before checking range, so the character turns even when
    /// it then walks.
    /// </summary>
    private void PlayerActionProcess(RaycastHit2D TargetEnemy)
    {

        playerCtrl.ActionLookup(TargetEnemy.transform.gameObject, 0.1f);


        // At 12 or less it attacks, so a gap of exactly 12 attacks and 12.5 walks. Beyond 12 it
        // passes the same 12 to ActionMoveToNear.
        if (GetDistanePlayerX(TargetEnemy.transform.position) <= 12.0f)
        {
            PlayerAttack();

        }
        else if (GetDistanePlayerX(TargetEnemy.transform.position) > 12.0f)
        {
            playerCtrl.ActionMoveToNear(TargetEnemy.transform.gameObject, 12.0f);
             
        }
    }


    /// <summary>
    /// Stops movement on every call, even during cooldown, so a target in range keeps the character
    /// standing between presses.
    /// </summary>
    private void PlayerAttack()
    {
        playerCtrl.ActionMove(0.0f);
        // When ready, picks the first button whose Blind object is not active in the hierarchy, in
        // the order skill 3, 2, 4, 1. It falls back to the normal attack, so exactly one press is
        // made per ready call.
        if (_isAttackOk)
        {
            //캐릭터가 공격을 하지 않는다면 공격버튼을 클릭한다.
            if (!newPlayerButtonController.Attack3Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_03();
            }
            else if (!newPlayerButtonController.Attack2Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_02();
            }
            else if (!newPlayerButtonController.Attack4Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_04();
            }
            else if (!newPlayerButtonController.Attack1Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_01();
            }
            else
            {
                newPlayerButtonController.NormalAttack();
            }
            // The one-second cooldown follows any press, skill or normal.
            StartCoroutine(TimeDelay(1.0f));
        }
    }

    /// <summary>
    /// Clears _isAttackOk at once, so PlayerAttack calls during the wait make no press, and sets it
    /// back after the wait. If the GameObject is deactivated mid-wait, the coroutine stops and the
    /// flag stays false.
    /// </summary>
    IEnumerator TimeDelay(float _timeDelay)
    {
        _isAttackOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isAttackOk = true;
    }





}
