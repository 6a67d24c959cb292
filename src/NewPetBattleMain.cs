/*
 * Runs pet AI in battle scenes in four variants that share one loop. NewPetMain.FixedUpdate calls
 * FixedUpdateAI every physics step. That method first waits for NewStageGM to report the battle
 * player info complete, then caches the PlayerBattle object. Once isFirstStory is at least 1, it
 * steers the pet controller toward that player. Beyond a horizontal threshold the pet is sent near
 * the player; within it the pet copies the player's facing, stops, and PetEffect fires an action
 * gated by the TimeDelay coroutine. The variants differ only in threshold, the random argument,
 * the action fired and the delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Attacking variant with a 2.5 unit follow threshold, waiting battle_pet_func_value seconds
/// between attacks.
/// </summary>
public class NewPetBattleMain_01 : NewPetMain
{
    private bool _isEffectOk;
    private GameObject _player;
    private GameObject _pet;
    private NewPetBattleController _petCtrl;

    private bool _isPetStart;
    private NewStageGM newStageGM;
    /// <summary>
    /// Latches true once the battle player is found, so the PlayerBattle tag search runs only once.
    /// </summary>
    private bool _isBattlePlayerInfoFinish;

    public override void Start()
    {
        base.Start();
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        _pet = GameObject.FindGameObjectWithTag("PetBattle").gameObject;
        _petCtrl = _pet.GetComponent<NewPetBattleController>();
        _isEffectOk = true;
        _isPetStart = false;
    }

    public override void FixedUpdateAI()
    {
        if (!_isBattlePlayerInfoFinish)
        {
            // Until the stage manager reports completion, this AI issues no commands to the pet.
            if (newStageGM._isBattlePlayerInfoComplete)
            {
                _isBattlePlayerInfoFinish = true;
                _player = GameObject.FindGameObjectWithTag("PlayerBattle").gameObject;
            }
        }
        else
        {
            // With the player cached, movement still waits for isFirstStory to reach 1.
            if (newStageGM.isFirstStory >= 1)
            {
                TargetSearchAndAction();
            }
        }
    }

    private void TargetSearchAndAction()
    {
        if (_player == null && _pet == null)
        {
            return;
        }
        //Player를 못찾으면 제자리에 멈춰있는다.
        if (_player == null && _pet != null)
        {
            // With the player missing but the pet present, the pet is told to stop and brake in
            // place.
            _petCtrl.ActionMove(0);
            return;
        }

        // Facing toward the player is requested on every step, before the choice between moving
        // and acting.
        _petCtrl.ActionLookup(_player.transform.gameObject, 0.1f);

        // Only horizontal separation counts, so a player straight above the pet is treated as in
        // range.
        if (GetDistanePlayerX(_player.transform.position) > 2.5f)
        {
            // Random.Range with int bounds excludes the upper bound, so the argument is 0, 1 or 2.
            _petCtrl.ActionMoveToNear(_player.transform.gameObject, Random.Range(0, 3));
        }
        else
        {
            // This object takes the player's scale x, sign included, so it faces the same way as
            // the player while beside it.
            transform.localScale = new Vector3(_player.transform.localScale.x, transform.localScale.y, transform.localScale.z);
            _petCtrl.ActionMove(0);
            PetEffect();
        }
    }

    private float GetDistanePlayerX(Vector3 _targetPos)
    {
        // Zeroing y and z reduces the distance to |dx|: this object at (1, 5, 0) and the player at
        // (4, 0, 0) give 3.
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.y = 0;
        pos.z = 0;
        targetPos.y = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private float GetDistanePlayerY(Vector3 _targetPos)
    {
        // Mirror of the horizontal helper on the vertical axis, giving |dy|.
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.x = 0;
        pos.z = 0;
        targetPos.x = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private void PetEffect()
    {
        // _isEffectOk is the cooldown gate. On the first in-range call _isPetStart is still false,
        // so that call only starts the timer, and the first attack comes one full delay later.
        if (_isEffectOk)
        {
            if (_isPetStart)
            {
                _petCtrl.ActionAttack();
            }
            // With battle_pet_func_value at 3, the pet attacks at most once every 3 seconds while
            // it stays in range.
            StartCoroutine(TimeDelay(System.Convert.ToSingle(newStageGM.battle_pet_func_value)));
        }
    }

    private IEnumerator TimeDelay(float _timeDelay)
    {
        // Closing the gate before the wait stops further coroutines from starting during the
        // delay; reopening it afterwards allows the next action.
        _isEffectOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isPetStart = true;
        _isEffectOk = true;
    }
}

/// <summary>
/// Jumping variant with a 4.5 unit follow threshold, a random argument of 0 to 4, and a fixed 5
/// second interval between jumps.
/// </summary>
public class NewPetBattleMain_30 : NewPetMain
{
    private bool _isEffectOk;
    private GameObject _player;
    private GameObject _pet;
    private NewPetBattleController _petCtrl;

    private bool _isPetStart;
    private NewStageGM newStageGM;
    private bool _isBattlePlayerInfoFinish;


    public override void Start()
    {
        base.Start();
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        _pet = GameObject.FindGameObjectWithTag("PetBattle").gameObject;
        _petCtrl = _pet.GetComponent<NewPetBattleController>();
        _isEffectOk = true;
        _isPetStart = false;
    }

    public override void FixedUpdateAI()
    {
        if (!_isBattlePlayerInfoFinish)
        {
            if (newStageGM._isBattlePlayerInfoComplete)
            {
                _isBattlePlayerInfoFinish = true;
                _player = GameObject.FindGameObjectWithTag("PlayerBattle").gameObject;
            }
        }
        else
        {
            if (newStageGM.isFirstStory >= 1)
            {
                TargetSearchAndAction();
            }
        }
    }

    private void TargetSearchAndAction()
    {
        if (_player == null && _pet == null)
        {
            return;
        }
        //Player를 못찾으면 제자리에 멈춰있는다.
        if (_player == null && _pet != null)
        {
            _petCtrl.ActionMove(0);
            return;
        }

        _petCtrl.ActionLookup(_player.transform.gameObject, 0.1f);

        // A wider range than the attacking variant before the pet walks back toward the player.
        if (GetDistanePlayerX(_player.transform.position) > 4.5f)
        {
            // The int bounds give an argument of 0 to 4 here.
            _petCtrl.ActionMoveToNear(_player.transform.gameObject, Random.Range(0, 5));
        }
        else
        {
            transform.localScale = new Vector3(_player.transform.localScale.x, transform.localScale.y, transform.localScale.z);
            _petCtrl.ActionMove(0);
            PetEffect();
        }
    }

    private float GetDistanePlayerX(Vector3 _targetPos)
    {
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.y = 0;
        pos.z = 0;
        targetPos.y = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private float GetDistanePlayerY(Vector3 _targetPos)
    {
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.x = 0;
        pos.z = 0;
        targetPos.x = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private void PetEffect()
    {
        if (_isEffectOk)
        {
            if (_isPetStart)
            {
                _petCtrl.ActionJump();
            }
            // The interval is fixed at 5 seconds rather than read from the stage manager.
            StartCoroutine(TimeDelay(5f));
        }
    }

    private IEnumerator TimeDelay(float _timeDelay)
    {
        _isEffectOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isPetStart = true;
        _isEffectOk = true;
    }
}

/// <summary>
/// Uses the same 2.5 unit threshold and 0 to 2 random argument as the attacking variant, but fires
/// the Action trigger every 5 seconds.
/// </summary>
public class NewPetBattleMain_Fly : NewPetMain
{
    private bool _isEffectOk;
    private GameObject _player;
    private GameObject _pet;
    private NewPetBattleController _petCtrl;

    private bool _isPetStart;
    private NewStageGM newStageGM;
    private bool _isBattlePlayerInfoFinish;

    public override void Start()
    {
        base.Start();
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        _pet = GameObject.FindGameObjectWithTag("PetBattle").gameObject;
        _petCtrl = _pet.GetComponent<NewPetBattleController>();
        _isEffectOk = true;
        _isPetStart = false;
    }

    public override void FixedUpdateAI()
    {
        if (!_isBattlePlayerInfoFinish)
        {
            if (newStageGM._isBattlePlayerInfoComplete)
            {
                _isBattlePlayerInfoFinish = true;
                _player = GameObject.FindGameObjectWithTag("PlayerBattle").gameObject;
            }
        }
        else
        {
            if (newStageGM.isFirstStory >= 1)
            {
                TargetSearchAndAction();
            }
        }
    }

    private void TargetSearchAndAction()
    {
        if (_player == null && _pet == null)
        {
            return;
        }
        //Player를 못찾으면 제자리에 멈춰있는다.
        if (_player == null && _pet != null)
        {
            _petCtrl.ActionMove(0);
            return;
        }

        _petCtrl.ActionLookup(_player.transform.gameObject, 0.1f);

        if (GetDistanePlayerX(_player.transform.position) > 2.5f)
        {
            _petCtrl.ActionMoveToNear(_player.transform.gameObject, Random.Range(0, 3));
        }
        else
        {
            transform.localScale = new Vector3(_player.transform.localScale.x, transform.localScale.y, transform.localScale.z);
            _petCtrl.ActionMove(0);
            PetEffect();
        }
    }

    private float GetDistanePlayerX(Vector3 _targetPos)
    {
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.y = 0;
        pos.z = 0;
        targetPos.y = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private float GetDistanePlayerY(Vector3 _targetPos)
    {
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.x = 0;
        pos.z = 0;
        targetPos.x = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private void PetEffect()
    {
        if (_isEffectOk)
        {
            if (_isPetStart)
            {
                // ActionATC sets the Action trigger on the pet's animator.
                _petCtrl.ActionATC();
            }
            StartCoroutine(TimeDelay(5f));
        }
    }

    private IEnumerator TimeDelay(float _timeDelay)
    {
        _isEffectOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isPetStart = true;
        _isEffectOk = true;
    }
}

/// <summary>
/// Follows with the jumping variant's 4.5 unit threshold and 0 to 4 random argument, but fires the
/// Action trigger every 5 seconds.
/// </summary>
public class NewPetBattleMain_Walk : NewPetMain
{
    private bool _isEffectOk;
    private GameObject _player;
    private GameObject _pet;
    private NewPetBattleController _petCtrl;

    private bool _isPetStart;
    private NewStageGM newStageGM;
    private bool _isBattlePlayerInfoFinish;

    public override void Start()
    {
        base.Start();
        newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        _pet = GameObject.FindGameObjectWithTag("PetBattle").gameObject;
        _petCtrl = _pet.GetComponent<NewPetBattleController>();
        _isEffectOk = true;
        _isPetStart = false;
    }

    public override void FixedUpdateAI()
    {
        if (!_isBattlePlayerInfoFinish)
        {
            if (newStageGM._isBattlePlayerInfoComplete)
            {
                _isBattlePlayerInfoFinish = true;
                _player = GameObject.FindGameObjectWithTag("PlayerBattle").gameObject;
            }
        }
        else
        {
            if (newStageGM.isFirstStory >= 1)
            {
                TargetSearchAndAction();
            }
        }
    }

    private void TargetSearchAndAction()
    {
        if (_player == null && _pet == null)
        {
            return;
        }
        //Player를 못찾으면 제자리에 멈춰있는다.
        if (_player == null && _pet != null)
        {
            _petCtrl.ActionMove(0);
            return;
        }

        _petCtrl.ActionLookup(_player.transform.gameObject, 0.1f);

        if (GetDistanePlayerX(_player.transform.position) > 4.5f)
        {
            _petCtrl.ActionMoveToNear(_player.transform.gameObject, Random.Range(0, 5));
        }
        else
        {
            transform.localScale = new Vector3(_player.transform.localScale.x, transform.localScale.y, transform.localScale.z);
            _petCtrl.ActionMove(0);
            PetEffect();
        }
    }

    private float GetDistanePlayerX(Vector3 _targetPos)
    {
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.y = 0;
        pos.z = 0;
        targetPos.y = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private float GetDistanePlayerY(Vector3 _targetPos)
    {
        Vector3 pos = this.transform.position;
        Vector3 targetPos = _targetPos;
        pos.x = 0;
        pos.z = 0;
        targetPos.x = 0;
        targetPos.z = 0;
        return Vector3.Distance(pos, targetPos);
    }

    private void PetEffect()
    {
        if (_isEffectOk)
        {
            if (_isPetStart)
            {
                // The first in-range call skips this and only arms the 5 second timer.
                _petCtrl.ActionATC();
            }
            StartCoroutine(TimeDelay(5f));
        }
    }

    /// <summary>
    /// Same gate cycle as the other variants: close, wait, enable the action, reopen.
    /// </summary>
    private IEnumerator TimeDelay(float _timeDelay)
    {
        _isEffectOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isPetStart = true;
        _isEffectOk = true;
    }
}
