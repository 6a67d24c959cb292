/*
 * Feeds horizontal input to the player's controller on each physics step. With auto attack off, it
 * reads _whatBtnPress on mobile or the Horizontal axis otherwise into joyMv and passes that to
 * ActionMove. Start must run first.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPlayerMain : MonoBehaviour {

	public static float joyMv;
	
	[System.NonSerialized]
	public NewPlayerController playerCtrl;
	[System.NonSerialized]
	public NewStageGM newStageGM;
	[System.NonSerialized]
	public NewPlayerButtonController newPlayerButtonController;

	public static float _whatBtnPress = 0;

	public virtual void Start ()
	{
		playerCtrl = GetComponent<NewPlayerController>();
		newStageGM = GameObject.FindGameObjectWithTag ("GameController").GetComponent<NewStageGM>();
		newPlayerButtonController = playerCtrl.GetComponentInParent<NewPlayerButtonController>();
	}

	public virtual void FixedUpdate()
	{
		
		if (newStageGM._autoAttackON)
		{
			FixedUpdateAI();
		}
		else
		{
			PlayerManualPlay();
		}
	}

	/// <summary>
	/// This hook is empty here, and a subclass can override it to act while auto attack is on.
	/// </summary>
	public virtual void FixedUpdateAI()
	{
		
	}

	public void PlayerManualPlay()
	{

		if( playerCtrl.activeSts == false )
			return;


		if (NewStageGM._isMobile)
		{

			joyMv = _whatBtnPress;
		} 
		else 
		{

			joyMv = Input.GetAxis ("Horizontal");
		}

		playerCtrl.ActionMove(joyMv);

	}

}
