/*
 * Runs a walking pet's behaviour on each AI tick, keeping it inside a band of horizontal distance
 * from the player. Beyond 4.5 units it moves near, and under 1.5 units it moves away, both with a
 * random int of 3 or 4. In between, it copies the player's facing, stops and runs a timed effect.
 * In the home scene no player is looked up, so the pet only stands still. Start must run first to
 * cache the player, the pet and its NewPetController. Two flags shared by PetEffect and TimeDelay
 * allow the attack action at most once per 5-second cycle, skipping the first cycle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class NewPetMain_Walk : NewPetMain {
    bool _isEffectOk = false;
    GameObject _player;
    GameObject _pet;
    NewPetController _petCtrl;
    bool _isPetStart = false;
            
    public override void Start ()
    {
        base.Start ();

        // Outside "01_NewHomeScene" an object tagged Player is expected.
        if (SceneManager.GetActiveScene().name == "01_NewHomeScene")
            _player = null;
        else
            _player = GameObject.FindGameObjectWithTag("Player").gameObject;
 
        _pet = GameObject.FindGameObjectWithTag("Pet").gameObject;

        _petCtrl = _pet.GetComponent<NewPetController> ();

        _isEffectOk = true;
        _isPetStart = false;
    }
    
    override public void FixedUpdateAI () //AI only not MonoBehaviour Function
    {            
        TargetSearchAndAction ();
    }
    
    void TargetSearchAndAction()
    {
        if (_player == null && _pet == null) return;

        if (_player == null && _pet != null)
        {
            _petCtrl.ActionMove(0);
            return;
        }

        _petCtrl.ActionLookup (_player.transform.gameObject, 0.1f);
        
        //로밍
        if (GetDistanePlayerX (_player.transform.position) > 4.5f) {
            _petCtrl.ActionMoveToNear (_player.transform.gameObject, Random.Range(3, 5));
        } else if (GetDistanePlayerX (_player.transform.position) < 1.5f) {
            _petCtrl.ActionMoveToFar (_player.transform.gameObject, Random.Range(3, 5));
        }
        else{
            // Matching the player's X scale turns the pet to the player's facing while it stands
            // in the band.
            transform.localScale = new Vector3(_player.transform.localScale.x, transform.localScale.y, transform.localScale.z);
            _petCtrl.ActionMove(0);
            PetEffect();                
        }
    }
    
    float GetDistanePlayerX(Vector3 _targetPos)
    {
        Vector3 vecSelf = transform.position;
        Vector3 vecTarget = _targetPos;
        
        vecSelf.y = 0;
        vecSelf.z = 0;
        vecTarget.y = 0;
        vecTarget.z = 0;
        
        return Vector3.Distance(vecSelf, vecTarget);
    }
    /// <summary>
    /// Like GetDistanePlayerX, but zeroes X and Z so only the vertical gap is measured.
    /// </summary>
    float GetDistanePlayerY(Vector3 _targetPos)
    {
        Vector3 vecSelf = transform.position;
        Vector3 vecTarget = _targetPos;
        
        vecSelf.x = 0;
        vecSelf.z = 0;
        vecTarget.x = 0;
        vecTarget.z = 0;
        
        return Vector3.Distance(vecSelf, vecTarget);
    }

    void PetEffect()
    {
        if(_isEffectOk)
        {
            if (_isPetStart)
            {
                _petCtrl.ActionATC();
            }
            // The coroutine clears _isEffectOk before this returns, blocking re-entry for 5
            // seconds. The first pass only arms _isPetStart, so ActionATC first fires on a settled
            // tick after that wait.
            StartCoroutine (TimeDelay (5f));
        }
    }

    IEnumerator TimeDelay(float _timeDelay)
    {
        _isEffectOk = false;
        yield return new WaitForSeconds (_timeDelay);    
        _isPetStart = true;
        _isEffectOk = true;
    }

}
