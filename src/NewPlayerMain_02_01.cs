/*
 * Drives one character automatically when auto-skill is on. Each FixedUpdateAI tick checks the
 * stage manager's gates, then TargetSearchAndAction raycasts for an enemy or battle-opponent body.
 * PlayerActionProcess faces that body and attacks within 10 horizontal units, or calls
 * ActionMoveToNear to close in. PlayerAttack presses the first free skill button in a fixed
 * priority order. Each press starts TimeDelay, which blocks further presses through _isAttackOk
 * and also zeroes playerCtrl.initSpeed for one second, then restores the speed saved in Start.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NewPlayerMain_02_01 : NewPlayerMain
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
    /// Cooldown gate shared by PlayerAttack and TimeDelay; it starts true so the first attack can
    /// fire at once.
    /// </summary>
    protected bool _isAttackOk;
    /// <summary>
    /// Speed that TimeDelay writes back into playerCtrl.initSpeed after each attack pause.
    /// </summary>
    protected float _beforePlayerSpeed;

    public override void Start()
    {
        base.Start();
        _canSkill_01 = true;
        _canSkill_02 = true;
        _canSkill_03 = true;
        _canSkill_04 = true;
        _isAttackOk = true;
        // Captured once here. Any later change to initSpeed made elsewhere is replaced by this
        // value whenever a TimeDelay finishes.
        _beforePlayerSpeed = playerCtrl.initSpeed;
    }


    public override void FixedUpdateAI()
    {
        // Nothing happens until the stage manager reports that player info is complete.
        if (newStageGM._isPlayerInfoComplete)
        {
            if (newStageGM._isAutoSkill)
            {
                // Outside isFirstStory of at least 1 and enemyObjIndex below 6, the character is
                // held still.
                if (newStageGM.isFirstStory >= 1 && newStageGM.enemyObjIndex < 6)
                {
                    // _isPlayerDead halts the search only in the "battle" mode.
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
    /// The backward ray is cast only after the forward ray hits a non-target collider. A forward
    /// ray that hits nothing ends the search for this tick.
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
            // Only the first collider along each ray counts, and it must carry one of these two
            // tags.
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
    /// Horizontal gap only: y and z are zeroed, so for example x 2 and x 12 give 10 whatever the
    /// heights.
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
    /// Turns toward the hit object on every call, then splits on a 10-unit range. A gap of exactly
    /// 10 attacks, and 10.1 moves toward the target with the same 10 passed to ActionMoveToNear.
    /// </summary>
    private void PlayerActionProcess(RaycastHit2D TargetEnemy)
    {

        playerCtrl.ActionLookup(TargetEnemy.transform.gameObject, 0.1f);


        if (GetDistanePlayerX(TargetEnemy.transform.position) <= 10.0f)
        {
            PlayerAttack();

        }
        else if (GetDistanePlayerX(TargetEnemy.transform.position) > 10.0f)
        {
            playerCtrl.ActionMoveToNear(TargetEnemy.transform.gameObject, 10.0f);
             
        }
    }


    /// <summary>
    /// Movement is zeroed on every call, cooldown or not.
    /// </summary>
    private void PlayerAttack()
    {
        playerCtrl.ActionMove(0.0f);
        // Only when ready, tries skill 3, then 2, 4, 1, and then the normal attack. A skill is
        // chosen when its Blind object is not active in the hierarchy.
        if (_isAttackOk)
        {
            //캐릭터가 공격을 하지 않는다면 공격버튼을 클릭한다.
            if (!newPlayerButtonController.Attack3Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_03();
                // Each branch starts its own cooldown, so every press also freezes initSpeed for a
                // second.
                StartCoroutine(TimeDelay(1.0f));
            }
            else if (!newPlayerButtonController.Attack2Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_02();
                StartCoroutine(TimeDelay(1.0f));
            }
            else if (!newPlayerButtonController.Attack4Blind.activeInHierarchy)
            {
                if (GMNewHome._selectedPlayerKind == GMNewHome.PlayerKind.CM && GMNewHome._selectedPlayerWeapon == 10)
                {
                    newPlayerButtonController.AttackSkill_04();
                    StartCoroutine(TimeDelay(1.0f));
                    
                }
                else
                {
                    newPlayerButtonController.AttackSkill_04();
                    StartCoroutine(TimeDelay(1.0f));
                }
                
            }
            else if (!newPlayerButtonController.Attack1Blind.activeInHierarchy)
            {
                newPlayerButtonController.AttackSkill_01();
                StartCoroutine(TimeDelay(1.0f));
            }
            else
            {
                newPlayerButtonController.NormalAttack();
                StartCoroutine(TimeDelay(1.0f));
                
            }
            
        }
    }

    /// <summary>
    /// Besides gating attacks, sets initSpeed to 0 for the delay and then restores the Start value.
    /// For example, with 4 saved at Start, speed is 0 for one second after a press and then 4
    /// again. If the GameObject is deactivated mid-wait, the restore never runs and speed stays 0.
    /// </summary>
    IEnumerator TimeDelay(float _timeDelay)
    {
        _isAttackOk = false;
        playerCtrl.initSpeed = 0;
        yield return new WaitForSeconds(_timeDelay);
        playerCtrl.initSpeed = _beforePlayerSpeed;
        _isAttackOk = true;
    }





}
