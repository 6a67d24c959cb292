/*
 * Provides a base and two concrete pet AIs for scenes outside battle. NewPetMain caches a
 * NewPlayerController from its own object in Start and forwards each FixedUpdate to FixedUpdateAI,
 * an empty hook that subclasses override. The two subclasses look up the Player and Pet objects in
 * Start (NewPetMain_01 also finds the GameController). Each physics step they follow the player
 * and fire a timed action when in range. In the home scene no player is looked up, so both only
 * hold the pet in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;


/// <summary>
/// Subclasses that override Start call base.Start, which keeps playerCtrl set.
/// </summary>
public class NewPetMain : MonoBehaviour
{
    [System.NonSerialized]
    public NewPlayerController playerCtrl;

    public virtual void Start()
    {
        playerCtrl = GetComponent<NewPlayerController>();
    }

    public virtual void FixedUpdate()
    {
        FixedUpdateAI();
    }

    /// <summary>
    /// Empty by default, so a plain NewPetMain issues no per-step commands.
    /// </summary>
    public virtual void FixedUpdateAI()
    {
    }
}

public class NewPetMain_01 : NewPetMain
{
    private ObscuredBool _isEffectOk;
    private GameObject _player;
    private GameObject _pet;
    private NewPetController _petCtrl;

    private ObscuredBool _isPetStart;
    protected NewStageGM newStageGM;

    public override void Start()
    {
        base.Start();
        // The home scene has no player or stage manager to find, so both stay null.
        if (SceneManager.GetActiveScene().name == "01_NewHomeScene")
        {
            //Player를 못찾으면 제자리에 멈춰있는다.
            _player = null;
            newStageGM = null;
        }
        else
        {
            _player = GameObject.FindGameObjectWithTag("Player").gameObject;
            newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        }
        _pet = GameObject.FindGameObjectWithTag("Pet").gameObject;
        _petCtrl = _pet.GetComponent<NewPetController>();
        _isEffectOk = true;
        _isPetStart = false;
    }

    public override void FixedUpdateAI()
    {
        // The home scene skips the isFirstStory gate, so the null newStageGM is not read on this
        // path.
        if (SceneManager.GetActiveScene().name == "01_NewHomeScene")
        {
            TargetSearchAndAction();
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
            // _player stays null in the home scene, so this branch returns before PetEffect and
            // newStageGM is never dereferenced there.
            _petCtrl.ActionMove(0);
            return;
        }

        _petCtrl.ActionLookup(_player.transform.gameObject, 0.1f);

        // Follows beyond 2.5 horizontal units; Random.Range(0, 3) passes 0, 1 or 2.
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
                _petCtrl.ActionAttack();
            }
            // The delay shrinks as more of the three pet_func_id fields fall in 1..4: one gives 3
            // seconds, two give 2, three give 1, none gives 0. For ids 2, 7 and 4 the count is 2,
            // so attacks repeat every 2 seconds.
            ObscuredInt _chkCount = 0;
            ObscuredInt _chkTime = 0;
            if (newStageGM.pet_func_id >= 1 && newStageGM.pet_func_id <= 4) { _chkCount += 1; }
            if (newStageGM.pet_func_id2 >= 1 && newStageGM.pet_func_id2 <= 4) { _chkCount += 1; }
            if (newStageGM.pet_func_id3 >= 1 && newStageGM.pet_func_id3 <= 4) { _chkCount += 1; }
            if (_chkCount.Equals(1)) { _chkTime = 3; }
            else if (_chkCount.Equals(2)) { _chkTime = 2; }
            else if (_chkCount.Equals(3)) { _chkTime = 1; }
            StartCoroutine(TimeDelay(System.Convert.ToSingle((int)_chkTime)));
        }
    }

    /// <summary>
    /// Closes the cooldown gate, waits, then enables the attack and reopens the gate.
    /// </summary>
    private IEnumerator TimeDelay(ObscuredFloat _timeDelay)
    {
        _isEffectOk = false;
        yield return new WaitForSeconds(_timeDelay);
        _isPetStart = true;
        _isEffectOk = true;
    }
}

/// <summary>
/// Jumping AI with no stage manager. It uses a 4.5 unit threshold, a random argument of 0 to 4, and
/// a jump every 5 seconds, and it acts from the first step with no isFirstStory wait.
/// </summary>
public class NewPetMain_30 : NewPetMain
{
    private bool _isEffectOk;
    private GameObject _player;
    private GameObject _pet;
    private NewPetController _petCtrl;

    private bool _isPetStart;

    public override void Start()
    {
        base.Start();
        if (SceneManager.GetActiveScene().name == "01_NewHomeScene")
        {
            //Player를 못찾으면 제자리에 멈춰있는다.
            _player = null;
        }
        else
        {
            // Outside the home scene the player is found once here and never looked up again.
            _player = GameObject.FindGameObjectWithTag("Player").gameObject;
        }
        _pet = GameObject.FindGameObjectWithTag("Pet").gameObject;
        _petCtrl = _pet.GetComponent<NewPetController>();
        _isEffectOk = true;
        _isPetStart = false;
    }

    public override void FixedUpdateAI()
    {
        TargetSearchAndAction();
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
                _petCtrl.ActionJump();
            }
            // The first in-range call only arms the timer, so jumps begin 5 seconds later.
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
