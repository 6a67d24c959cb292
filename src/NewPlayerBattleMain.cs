/*
 * Base AI driver for the battle player. It caches the controller and the NewStageGM, then polls
 * every frame until the stage reports the battle player info complete. At that point it copies the
 * four skill cooldown times once, truncated to whole seconds. Each physics step it calls
 * FixedUpdateAI, which subclasses override.
 */
using System;
using UnityEngine;

public class NewPlayerBattleMain : MonoBehaviour
{
    [NonSerialized]
    public NewPlayerBattleController playerCtrl;

    [NonSerialized]
    public NewStageGM newStageGM;

    public int _atkS1Time;

    public int _atkS2Time;

    public int _atkS3Time;

    public int _atkS4Time;

    /// <summary>
    /// Once true, Update stops polling, so the cooldown times are read only once per battle.
    /// </summary>
    public bool _isBattlePlayerInfoFinish;

    public virtual void Start()
    {
        this.playerCtrl = base.GetComponent<NewPlayerBattleController>();
        this.newStageGM = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();
        this._isBattlePlayerInfoFinish = false;
    }

    private void Update()
    {
        if (this._isBattlePlayerInfoFinish)
        {
            return;
        }
        if (this.newStageGM._isBattlePlayerInfoComplete)
        {
            this._isBattlePlayerInfoFinish = true;
            this._atkS1Time = (int)this.newStageGM.battle_char_att_s1_time;
            this._atkS2Time = (int)this.newStageGM.battle_char_att_s2_time;
            this._atkS3Time = (int)this.newStageGM.battle_char_att_s3_time;
            this._atkS4Time = (int)this.newStageGM.battle_char_att_s4_time;
        }
    }

    public virtual void FixedUpdate()
    {
        this.FixedUpdateAI();
    }

    public virtual void FixedUpdateAI()
    {
    }
}
