/*
 * Drives a player model's animation and sounds: PlayerMotionStart picks a random animator state,
 * and the ActionSound and AttackSound methods turn an integer index into one clip on the shared
 * PeltaTixSound instance for the Archer, Magic and Knight variants. Each sound method plays at
 * most one clip per call and does nothing for an index without a case. The animator is looked up
 * once in Awake and used only by PlayerMotionStart.
 */
using UnityEngine;

public class NewPlayerAutoController : MonoBehaviour
{
    /// <summary>
    /// Filled from the same GameObject in Awake; NonSerialized keeps Unity from saving or showing
    /// it in the inspector.
    /// </summary>
    [System.NonSerialized]
    public Animator 				animator;    								// Reference to the player's animator component.

    void Awake ()
	{
        animator                = GetComponent<Animator>();
	}
	
	void Start () 
	{
	
	}
	
	void PlayerMotionStart()
	{
		// The int overload of Random.Range excludes its upper bound, so the result is 1 to 5: Idle
		// and Hit02 each get two of five values (40%), and a MoveSpeed of 1 gets one (20%).
		int _randomIndex	= UnityEngine.Random.Range(1,6);
		
		switch(_randomIndex)
		{
		case 1:
		case 2:
			// Cases 1 to 4 set MoveSpeed to 0 and fire a trigger; case 5 only sets MoveSpeed to 1
			// and fires no trigger.
			animator.SetFloat("MoveSpeed", 0.0f);
			animator.SetTrigger("Idle");			

			break;
		case 3:
		case 4:	
			animator.SetFloat("MoveSpeed", 0.0f);		
			animator.SetTrigger("Hit02");
			
			break;
		case 5:	
			animator.SetFloat("MoveSpeed", 1.0f);
			break;
		}
	}
	
	/// <summary>
	/// Index layout shared by all three ActionSound methods: 0 jump, 1 ATK_N, 2 to 5 ATK_S1 to
	/// ATK_S4, 6 dead, 7 hit, 8 foot; any other index is silent.
	/// </summary>
	public void ArcherActionSound(int _actionIndex)
	{		
		switch(_actionIndex)
		{
		case 0:
			// Every clip is reached through PeltaTixSound.instance, so that instance must exist
			// before any sound method here runs.
			PeltaTixSound.instance.CSE_CA_JUMP.Play ();
			break;	
		case 1:
			PeltaTixSound.instance.CSE_CA_ATK_N.Play ();
			break;	
		case 2:
			PeltaTixSound.instance.CSE_CA_ATK_S1.Play ();
			break;
		case 3:
			PeltaTixSound.instance.CSE_CA_ATK_S2.Play ();
			break;
		case 4:
			PeltaTixSound.instance.CSE_CA_ATK_S3.Play ();
			break;
		case 5:
			PeltaTixSound.instance.CSE_CA_ATK_S4.Play ();
			break;				
		case 6:
			PeltaTixSound.instance.CSE_CA_DEAD.Play ();
			break;	
		case 7:
			PeltaTixSound.instance.CSE_CA_HIT.Play ();
			break;
		case 8:
			PeltaTixSound.instance.CSE_CA_FOOT.Play ();
			break;
		}

	}
	
	/// <summary>
	/// Same 0 to 8 layout as ArcherActionSound, using the CSE_CM_ clips.
	/// </summary>
	public void MagicActionSound(int _actionIndex)
	{		
		switch(_actionIndex)
		{
		case 0:
			PeltaTixSound.instance.CSE_CM_JUMP.Play ();
			break;	
		case 1:
			PeltaTixSound.instance.CSE_CM_ATK_N.Play ();
			break;	
		case 2:
			PeltaTixSound.instance.CSE_CM_ATK_S1.Play ();
			break;
		case 3:
			PeltaTixSound.instance.CSE_CM_ATK_S2.Play ();
			break;
		case 4:
			PeltaTixSound.instance.CSE_CM_ATK_S3.Play ();
			break;
		case 5:
			PeltaTixSound.instance.CSE_CM_ATK_S4.Play ();
			break;				
		case 6:
			PeltaTixSound.instance.CSE_CM_DEAD.Play ();
			break;	
		case 7:
			PeltaTixSound.instance.CSE_CM_HIT.Play ();
			break;
		case 8:
			PeltaTixSound.instance.CSE_CM_FOOT.Play ();
			break;
		}
	}
	
	/// <summary>
	/// Same 0 to 8 layout as ArcherActionSound, using the CSE_CK_ clips.
	/// </summary>
	public void KnightActionSound(int _actionIndex)
	{		
		switch(_actionIndex)
		{
		case 0:
			PeltaTixSound.instance.CSE_CK_JUMP.Play ();
			break;	
		case 1:
			PeltaTixSound.instance.CSE_CK_ATK_N.Play ();
			break;	
		case 2:
			PeltaTixSound.instance.CSE_CK_ATK_S1.Play ();
			break;
		case 3:
			PeltaTixSound.instance.CSE_CK_ATK_S2.Play ();
			break;
		case 4:
			PeltaTixSound.instance.CSE_CK_ATK_S3.Play ();
			break;
		case 5:
			PeltaTixSound.instance.CSE_CK_ATK_S4.Play ();
			break;				
		case 6:
			PeltaTixSound.instance.CSE_CK_DEAD.Play ();
			break;	
		case 7:
			PeltaTixSound.instance.CSE_CK_HIT.Play ();
			break;
		case 8:
			PeltaTixSound.instance.CSE_CK_FOOT.Play ();
			break;
		}
	}
	
	/// <summary>
	/// Attack indices start at 1, unlike the ActionSound methods, and play the clip with the same
	/// two-digit number, so 7 plays CSE_CA_ATK_07. Only 1 to 12, 14 and 15 have cases, so 0, 13 and
	/// anything above 15 play nothing.
	/// </summary>
	public void ArcherAttackSound(int _attackIndex)
	{
		switch(_attackIndex)
		{
		case 1:
			PeltaTixSound.instance.CSE_CA_ATK_01.Play ();
			break;
		case 2:
			PeltaTixSound.instance.CSE_CA_ATK_02.Play ();
			break;
		case 3:
			PeltaTixSound.instance.CSE_CA_ATK_03.Play ();
			break;
		case 4:
			PeltaTixSound.instance.CSE_CA_ATK_04.Play ();
			break;
		case 5:
			PeltaTixSound.instance.CSE_CA_ATK_05.Play ();
			break;	
		case 6:
			PeltaTixSound.instance.CSE_CA_ATK_06.Play ();
			break;	
		case 7:
			PeltaTixSound.instance.CSE_CA_ATK_07.Play ();
			break;	
		case 8:
			PeltaTixSound.instance.CSE_CA_ATK_08.Play ();
			break;	
		case 9:
			PeltaTixSound.instance.CSE_CA_ATK_09.Play ();
			break;
		case 10:
			PeltaTixSound.instance.CSE_CA_ATK_10.Play ();
			break;
		case 11:
			PeltaTixSound.instance.CSE_CA_ATK_11.Play ();
			break;
		case 12:
			PeltaTixSound.instance.CSE_CA_ATK_12.Play ();
			break;
		case 14:
			PeltaTixSound.instance.CSE_CA_ATK_14.Play ();
			break;	
		case 15:
			PeltaTixSound.instance.CSE_CA_ATK_15.Play ();
			break;	
		}
	}
	
	/// <summary>
	/// Every index from 1 to 15 has a clip, CSE_CM_ATK_01 to CSE_CM_ATK_15; 0 and anything above 15
	/// play nothing.
	/// </summary>
	public void MagicAttackSound(int _attackIndex)
	{
		switch(_attackIndex)
		{
		case 1:
			PeltaTixSound.instance.CSE_CM_ATK_01.Play ();
			break;
		case 2:
			PeltaTixSound.instance.CSE_CM_ATK_02.Play ();
			break;
		case 3:
			PeltaTixSound.instance.CSE_CM_ATK_03.Play ();
			break;
		case 4:
			PeltaTixSound.instance.CSE_CM_ATK_04.Play ();
			break;
		case 5:
			PeltaTixSound.instance.CSE_CM_ATK_05.Play ();
			break;	
		case 6:
			PeltaTixSound.instance.CSE_CM_ATK_06.Play ();
			break;	
		case 7:
			PeltaTixSound.instance.CSE_CM_ATK_07.Play ();
			break;	
		case 8:
			PeltaTixSound.instance.CSE_CM_ATK_08.Play ();
			break;	
		case 9:
			PeltaTixSound.instance.CSE_CM_ATK_09.Play ();
			break;	
		case 10:
			PeltaTixSound.instance.CSE_CM_ATK_10.Play ();
			break;	
		case 11:
			PeltaTixSound.instance.CSE_CM_ATK_11.Play ();
			break;	
		case 12:
			PeltaTixSound.instance.CSE_CM_ATK_12.Play ();
			break;	
		case 13:
			PeltaTixSound.instance.CSE_CM_ATK_13.Play ();
			break;	
		case 14:
			PeltaTixSound.instance.CSE_CM_ATK_14.Play ();
			break;
		case 15:
			PeltaTixSound.instance.CSE_CM_ATK_15.Play ();
			break;	
		}
	}

	/// <summary>
	/// The knight set runs from 1 to 20, so an index of 16 to 20 plays a clip only through this
	/// method; other indices play nothing.
	/// </summary>
	public void KnightAttackSound(int _attackIndex)
	{
		switch(_attackIndex)
		{
		case 1:
			PeltaTixSound.instance.CSE_CK_ATK_01.Play ();
			break;
		case 2:
			PeltaTixSound.instance.CSE_CK_ATK_02.Play ();
			break;
		case 3:
			PeltaTixSound.instance.CSE_CK_ATK_03.Play ();
			break;
		case 4:
			PeltaTixSound.instance.CSE_CK_ATK_04.Play ();
			break;
		case 5:
			PeltaTixSound.instance.CSE_CK_ATK_05.Play ();
			break;	
		case 6:
			PeltaTixSound.instance.CSE_CK_ATK_06.Play ();
			break;	
		case 7:
			PeltaTixSound.instance.CSE_CK_ATK_07.Play ();
			break;	
		case 8:
			PeltaTixSound.instance.CSE_CK_ATK_08.Play ();
			break;	
		case 9:
			PeltaTixSound.instance.CSE_CK_ATK_09.Play ();
			break;
		case 10:
			PeltaTixSound.instance.CSE_CK_ATK_10.Play ();
			break;
		case 11:
			PeltaTixSound.instance.CSE_CK_ATK_11.Play ();
			break;
		case 12:
			PeltaTixSound.instance.CSE_CK_ATK_12.Play ();
			break;
		case 13:
			PeltaTixSound.instance.CSE_CK_ATK_13.Play ();
			break;	
		case 14:
			PeltaTixSound.instance.CSE_CK_ATK_14.Play ();
			break;	
		case 15:
			PeltaTixSound.instance.CSE_CK_ATK_15.Play ();
			break;	
		case 16:
			PeltaTixSound.instance.CSE_CK_ATK_16.Play ();
			break;
		case 17:
			PeltaTixSound.instance.CSE_CK_ATK_17.Play ();
			break;	
		case 18:
			PeltaTixSound.instance.CSE_CK_ATK_18.Play ();
			break;	
		case 19:
			PeltaTixSound.instance.CSE_CK_ATK_19.Play ();
			break;	
		case 20:
			PeltaTixSound.instance.CSE_CK_ATK_20.Play ();
			break;	
		}
	}
}
