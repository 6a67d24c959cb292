/*
 * Drives one character automatically when auto-skill is on, and fights at close range. Each
 * FixedUpdateAI tick checks the stage manager's gates, then TargetSearchAndAction raycasts forward
 * and backward for an enemy or battle-opponent body. PlayerActionProcess faces that body and
 * attacks when the horizontal gap is 5 or less, or calls ActionMoveToNear to close in.
 * PlayerAttack and the TimeDelay coroutine share _isAttackOk, so a skill or normal attack is
 * pressed at most once per second.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NewPlayerMain_03_01 : NewPlayerMain
{
    /// <summary>
    /// Ray origins. The R ray points the way playerCtrl.dir faces and the L ray points the other
    /// way.
    /// </summary>
    public Transform RayPoint_L;
    public Transform RayPoint_R;
    protected bool _canSkill_01;
    protected bool _canSkill_02;
    protected bool _canSkill_03;
    protected bool _canSkill_04;
    /// <summary>
    /// Cooldown gate: false from a press until TimeDelay's one-second wait ends.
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
        // Waits for the stage manager's player-info flag before doing anything.
        if (newStageGM._isPlayerInfoComplete)
        {
            if (newStageGM._isAutoSkill)
            {
                // Auto play only while isFirstStory is at least 1 and enemyObjIndex is below 6;
                // otherwise the character stands still.
                if (newStageGM.isFirstStory >= 1 && newStageGM.enemyObjIndex < 6)
                {
                    // A dead player stops the search only in the "battle" mode.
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
    /// The forward ray decides first. The backward ray is tried only when the forward ray stops on
    /// a collider without a target tag, not when it hits nothing.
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
            // The first collider hit must be tagged EnemyBody or PlayerBodyBattle; anything closer
            // along the ray hides the target.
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
    /// Returns the absolute x difference by zeroing y and z before Vector3.Distance; for example, x
    /// 1 and x 6 give 5.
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
    /// Faces the hit object every call, then compares the gap with 5. A gap of exactly 5 attacks,
    /// and 5.2 moves with the same 5 handed to ActionMoveToNear.
    /// </summary>
    private void PlayerActionProcess(RaycastHit2D TargetEnemy)
    {

        playerCtrl.ActionLookup(TargetEnemy.transform.gameObject, 0.1f);


        if (GetDistanePlayerX(TargetEnemy.transform.position) <= 5.0f)
        {
            PlayerAttack();

        }
        else if (GetDistanePlayerX(TargetEnemy.transform.position) > 5.0f)
        {
            playerCtrl.ActionMoveToNear(TargetEnemy.transform.gameObject, 5.0f);
             
        }
    }


    /// <summary>
    /// Stops movement on every call, so a target within 5 keeps the character standing even during
    /// cooldown.
    /// </summary>
    private void PlayerAttack()
    {
        playerCtrl.ActionMove(0.0f);
        // When ready, presses the first button whose Blind object is inactive in the hierarchy
        // (skill 3, 2, 4, then 1), otherwise the normal attack.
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
            // The cooldown follows any one of the five presses.
            StartCoroutine(TimeDelay(1.0f));
        }
    }

    /// <summary>
    /// Clears the gate for the given seconds and then restores it. If the GameObject is deactivated
    /// mid-wait, the gate stays false.
    /// </summary>
    IEnumerator TimeDelay(float _timeDelay)
    {
        _isAttackOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isAttackOk = true;
    }





}
