/*
 * Drives a stage's on-screen attack, guard and item buttons. Each button handler reads the
 * player's current animator state and ignores the press while a blocking state plays; otherwise it
 * asks NewPlayerController to act and starts a coroutine that shows a shrinking cooldown overlay.
 * Skill cooldown lengths come from NewStageGM, which Update polls until its player info is
 * complete. Item counts, IDs and image names come from static arrays in GMNewItemSelect: Start
 * sets them up unless the mode name is "battle", each use lowers the count, and each use is
 * reported to a server by a form post. LateUpdate sets the four skill overlays' transparency every
 * frame from the auto-attack flag.
 */
using UnityEngine;
using System.Collections;

public class NewPlayerButtonController : MonoBehaviour {

    //Skill
    public GameObject Attack1Blind;
    /// <summary>
    /// The Attack*Blind objects overlay the five action buttons, and Attack5Blind is the one
    /// ProtectSkill uses. AttackSkillDelayTime shows one of them and shrinks its UISprite
    /// fillAmount during the cooldown.
    /// </summary>
    public GameObject Attack2Blind;
    public GameObject Attack3Blind;
    public GameObject Attack4Blind;
    public GameObject Attack5Blind;
    /// <summary>
    /// Countdown labels for the same five buttons; AttackSkillDelayTime writes the seconds left
    /// into the matching label once per second.
    /// </summary>
    public UILabel Attack1Time;
    public UILabel Attack2Time;
    public UILabel Attack3Time;
    public UILabel Attack4Time;
    public UILabel Attack5Time;

    //Item
    public GameObject Item1Blind;
    /// <summary>
    /// Item*Blind overlays cover the four item buttons. ItemDelayTime shows one during a cooldown,
    /// and one is left shown when its slot is empty or used up.
    /// </summary>
    public GameObject Item2Blind;
    public GameObject Item3Blind;
    public GameObject Item4Blind;
    /// <summary>
    /// Each label shows the remaining count of the slot at the same index in
    /// GMNewItemSelect._newSelectedItemNums, counting from 0 for Item1.
    /// </summary>
    public UILabel Item1NumLB;
    public UILabel Item2NumLB;
    public UILabel Item3NumLB;
    public UILabel Item4NumLB;
	/// <summary>
	/// Each slot's picture, loaded by InitItemImgSetting from the Resources Items folder.
	/// </summary>
	public UITexture Item1Img;
	public UITexture Item2Img;
	public UITexture Item3Img;
	public UITexture Item4Img;
	
    /// <summary>
    /// Kept out of Unity serialization, so the Inspector holds no value for it. Start sets it from
    /// NewPlayerController, and every button handler reads layer 0's current state from it.
    /// </summary>
    [System.NonSerialized]    
    public Animator animator;
    /// <summary>
    /// Start finds this through the object tagged GameController, so the scene needs such an object
    /// carrying a NewStageGM component. Update and LateUpdate read it every frame.
    /// </summary>
    private NewStageGM newStageGM;

    /// <summary>
    /// Cooldown seconds for the four attack skills. They stay 0 until Update copies them, and a 0
    /// makes AttackSkillDelayTime show and hide its overlay in the same frame.
    /// </summary>
    protected int _atkS1Time;
    protected int _atkS2Time;
    protected int _atkS3Time;
    protected int _atkS4Time;
    /// <summary>
    /// Becomes true once the cooldowns are copied, which stops Update from polling.
    /// </summary>
    protected bool _isPlayerInfoFinish;

    void Start ( ) {
        _isPlayerInfoFinish = false;
        
        animator    = NewPlayerController.GetAnimator ( );
        newStageGM  = GameObject.FindGameObjectWithTag("GameController").GetComponent<NewStageGM>();

        // In "battle" mode both setup steps are skipped, so the item labels, images and blinds
        // keep the state the scene gave them.
        if ( GMNewItemSelect._pssModeName != "battle" ) {
            InitItemNumSetting ( );
            InitItemImgSetting ( );
        }
    }

    void Update ( ) {

        // After the one copy, the values are never read again, so later changes in NewStageGM
        // don't reach the cooldowns.
        if ( _isPlayerInfoFinish ) return;

        if ( newStageGM._isPlayerInfoComplete ) {

            _isPlayerInfoFinish = true;
        
            // The int cast truncates, so a value of 7.9 gives a 7-second cooldown.
            _atkS1Time = (int)newStageGM.char_att_s1_time;
            _atkS2Time = (int)newStageGM.char_att_s2_time;
            _atkS3Time = (int)newStageGM.char_att_s3_time;
            _atkS4Time = (int)newStageGM.char_att_s4_time;
        }
    }

    void LateUpdate ( ) {

        // With auto-attack on, the four skill overlays get alpha 100/255 (about 0.39); otherwise
        // they are fully opaque. Only color is set here, so whether an overlay is shown is still
        // decided by AttackSkillDelayTime. Attack5Blind is not touched.
        if ( newStageGM._autoAttackON ) {

            Attack1Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 100.0f / 255.0f );
            Attack2Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 100.0f / 255.0f );
            Attack3Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 100.0f / 255.0f );
            Attack4Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 100.0f / 255.0f );

        }
        else {

            Attack1Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 255.0f / 255.0f );
            Attack2Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 255.0f / 255.0f );
            Attack3Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 255.0f / 255.0f );
            Attack4Blind.GetComponent<UISprite> ( ).color = new Color( 1f, 1f, 1f, 255.0f / 255.0f );
        }

    }

    /// <summary>
    /// On a first play (GMNewGameGuide._psbPlayFirst) all four labels and images are hidden.
    /// Otherwise each slot with a count of 0 hides its label and image, and any other count is
    /// written into the label, so a count of 3 shows "3".
    /// </summary>
    void InitItemNumSetting ( ) {
        if ( GMNewGameGuide._psbPlayFirst ) {
            Item1NumLB.gameObject.SetActive( false );
            Item2NumLB.gameObject.SetActive( false );
            Item3NumLB.gameObject.SetActive( false );
            Item4NumLB.gameObject.SetActive( false );
            
            Item1Img.gameObject.SetActive( false );
            Item2Img.gameObject.SetActive( false );
            Item3Img.gameObject.SetActive( false );
            Item4Img.gameObject.SetActive( false ); 
        }
        else {

            if ( GMNewItemSelect._newSelectedItemNums[0] == 0 ) {
                Item1NumLB.gameObject.SetActive( false );
                Item1Img.gameObject.SetActive( false );
            }
            else {
                Item1NumLB.text = GMNewItemSelect._newSelectedItemNums[0].ToString();
            }

            if ( GMNewItemSelect._newSelectedItemNums[1] == 0 ) {
                Item2NumLB.gameObject.SetActive( false );
                Item2Img.gameObject.SetActive( false );
            }
            else {
                Item2NumLB.text = GMNewItemSelect._newSelectedItemNums[1].ToString( );
            }

            if ( GMNewItemSelect._newSelectedItemNums[2] == 0 ) {
                Item3NumLB.gameObject.SetActive( false );
                Item3Img.gameObject.SetActive( false );
            }
            else {
                Item3NumLB.text = GMNewItemSelect._newSelectedItemNums[2].ToString( );
            }

            if ( GMNewItemSelect._newSelectedItemNums[3] == 0 ) {
                Item4NumLB.gameObject.SetActive( false );
                Item4Img.gameObject.SetActive( false );
            }
            else {
                Item4NumLB.text = GMNewItemSelect._newSelectedItemNums[3].ToString();
            }
        }
    }
    
	void InitItemImgSetting ( ) {
		
		string strItemId1st;
		string strItemId2nd;
		string strItemId3rd;
		string strItemId4th;

		// On a first play every name is empty, so all four images are hidden and all four blinds
		// shown, matching InitItemNumSetting hiding the labels.
		if ( GMNewGameGuide._psbPlayFirst ) {    
			strItemId1st    = string.Empty;
			strItemId2nd    = string.Empty;
			strItemId3rd    = string.Empty;
			strItemId4th    = string.Empty;
		}
		else {
			strItemId1st    = (string)GMNewItemSelect._newSelectedItemImgs [0];
			strItemId2nd    = (string)GMNewItemSelect._newSelectedItemImgs [1];
			strItemId3rd    = (string)GMNewItemSelect._newSelectedItemImgs [2];
			strItemId4th    = (string)GMNewItemSelect._newSelectedItemImgs [3];
		}
		
		// An empty name hides the slot's image and shows its blind, so the button reads as
		// unavailable; any other name is loaded from "Items/" plus that name.
		if ( strItemId1st != string.Empty ) {
			// Resources.Load returns null for a missing asset, and the as cast also gives null
			// when the asset isn't a Texture.
			Item1Img.mainTexture = Resources.Load("Items/"+ strItemId1st ) as Texture;
		}
		else {
			Item1Img.gameObject.SetActive( false );
			Item1Blind.SetActive ( true );
		}
		
		if ( strItemId2nd != string.Empty ) {
			Item2Img.mainTexture = Resources.Load("Items/"+ strItemId2nd ) as Texture;
		}
		else {
			Item2Img.gameObject.SetActive( false );
			Item2Blind.SetActive ( true );
		}
		
		if ( strItemId3rd != string.Empty ) {
			Item3Img.mainTexture = Resources.Load("Items/"+ strItemId3rd ) as Texture;
		}
		else {
			Item3Img.gameObject.SetActive( false );
			Item3Blind.SetActive ( true );
		}
		
		if ( strItemId4th != string.Empty ) {
			Item4Img.mainTexture = Resources.Load("Items/"+ strItemId4th ) as Texture;
		}
		else {
			Item4Img.gameObject.SetActive( false );
			Item4Blind.SetActive ( true );
		}
	}

	/*********  Item Button Action  ********/
    public void Item1BtnClick ( ) {
        
        // While the jump state plays, item use is refused with no cooldown started and the count
        // unchanged.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);
        
        if ( currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }
        
        // With a count of 3, a 20-second cooldown starts, the item acts, and the label shows "2".
        // With a count of 1, the label and image are hidden instead and the blind stays up with no
        // timer, because this use empties the slot.
        if ( GMNewItemSelect._newSelectedItemNums [0] > 0 ) {

          if ( GMNewItemSelect._newSelectedItemNums [0] != 1 ) {
                StartCoroutine ( ItemDelayTime ( 1, 20 ) );
            }
          else {
                Item1NumLB.gameObject.SetActive( false );
                Item1Img.gameObject.SetActive( false );
                Item1Blind.SetActive ( true );
            }

            // The item acts before its count drops, using the ID stored at the same slot index.
            NewPlayerController.GetController( ).ActionItem ( GMNewItemSelect._newSelectedItemIDs [0] );
            GMNewItemSelect._newSelectedItemNums [0]--;
            // Not reached when the count was already 0: that path only shows the blind and never
            // decrements.
            Item1NumLB.text = GMNewItemSelect._newSelectedItemNums [0].ToString( );
        }
        else {
            StartCoroutine ( ItemDelayTime ( 1, 0 ) );
            return;
        }

        // Runs only when an item was used above, so the server is told about each use.
        StartCoroutine( UserItemUsed(GMNewItemSelect._newSelectedItemIDs [0]) );
    }

    public void Item2BtnClick ( ) {

        // Same steps as Item1BtnClick, for slot index 1 and the Item2 widgets.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);

        if ( currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }

        if ( GMNewItemSelect._newSelectedItemNums [1] > 0 ) {

            // When more than one is left, a 20-second overlay on button 2 is started. The last use
            // removes the label and image and leaves the blind showing.
            if ( GMNewItemSelect._newSelectedItemNums [1] != 1 ) {
                StartCoroutine ( ItemDelayTime ( 2, 20 ) );
            }
            else {
                Item2NumLB.gameObject.SetActive( false );
                Item2Img.gameObject.SetActive( false );
                Item2Blind.SetActive ( true );
            }

            NewPlayerController.GetController( ).ActionItem ( GMNewItemSelect._newSelectedItemIDs [1] );
            GMNewItemSelect._newSelectedItemNums [1]--;
            Item2NumLB.text = GMNewItemSelect._newSelectedItemNums [1].ToString( );
        }
        else {
            // Pressing an empty slot only shows its blind (ItemDelayTime with 0 seconds) and
            // reports nothing to the server.
            StartCoroutine ( ItemDelayTime ( 2, 0 ) );
            return;
        }

        StartCoroutine( UserItemUsed(GMNewItemSelect._newSelectedItemIDs [1]) );
    }

    public void Item3BtnClick ( ) {

        // Same steps as Item1BtnClick, for slot index 2 and the Item3 widgets.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);

        if ( currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }

        if ( GMNewItemSelect._newSelectedItemNums [2] > 0 ) {

            if ( GMNewItemSelect._newSelectedItemNums [2] != 1 ) {
                StartCoroutine ( ItemDelayTime ( 3, 20 ) );
            }
            else {
                Item3NumLB.gameObject.SetActive( false );
                Item3Img.gameObject.SetActive( false );
                Item3Blind.SetActive ( true );
            }

            // The item ID and the count both come from index 2, so these arrays must stay aligned
            // slot by slot.
            NewPlayerController.GetController( ).ActionItem ( GMNewItemSelect._newSelectedItemIDs [2] );
            GMNewItemSelect._newSelectedItemNums [2]--;
            Item3NumLB.text = GMNewItemSelect._newSelectedItemNums [2].ToString( );
        }
        else {
            StartCoroutine ( ItemDelayTime ( 3, 0 ) );
            return;
        }

        StartCoroutine( UserItemUsed(GMNewItemSelect._newSelectedItemIDs [2]) );
    }

    public void Item4BtnClick ( ) {

        // Same steps as Item1BtnClick, for slot index 3 and the Item4 widgets.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);

        if ( currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }

        if ( GMNewItemSelect._newSelectedItemNums [3] > 0 ) {

            if ( GMNewItemSelect._newSelectedItemNums [3] != 1 ) {
                StartCoroutine ( ItemDelayTime ( 4, 20 ) );
            }
            else {
                Item4NumLB.gameObject.SetActive ( false );
                Item4Img.gameObject.SetActive( false );
                Item4Blind.SetActive ( true );
            }

            NewPlayerController.GetController( ).ActionItem ( GMNewItemSelect._newSelectedItemIDs [3] );
            GMNewItemSelect._newSelectedItemNums [3]--;
            Item4NumLB.text = GMNewItemSelect._newSelectedItemNums [3].ToString( );
        }
        else {
            StartCoroutine ( ItemDelayTime ( 4, 0 ) );
            return;
        }

        // Reports the use only after the count has already been lowered locally.
        StartCoroutine( UserItemUsed(GMNewItemSelect._newSelectedItemIDs [3]) );
    }

    /// <summary>
    /// Posts the player ID from GMNewHome._googleID and the item ID as form fields to an ASP page
    /// under GMNewIntro.HTTP_IP_VerCheck, then waits for the reply. A success does nothing more,
    /// and an error is only logged, so the lowered local count stands either way.
    /// </summary>
    IEnumerator UserItemUsed ( int _itemID ) {

        WWWForm _form = new WWWForm ( );
        _form.AddField ( "id", GMNewHome._googleID );
        _form.AddField ( "item_id", _itemID );

        WWW _www = new WWW ( GMNewIntro.HTTP_IP_VerCheck + "games/WFAN/WFAN_ItemUsed_U.asp", _form );
        yield return _www;

        // isDone is already true once the yield returns, so the branch depends on the error alone.
        if ( _www.error == null && _www.isDone ) {
        }
        else {
            Debug.Log ( "DB 연결 오류 : " + _www.error );
        }
    }
	
	/*********  Action Button Action  ********/
    public void NormalAttack ( ) {

        // A normal attack is refused while any skill attack, either hit reaction or the jump is
        // playing. A normal attack already under way doesn't block it, so repeated presses reach
        // ActionAttack.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);
        
        if (currentState.fullPathHash == NewPlayerController.ANISTS_S1_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S2_ATK    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_S3_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S4_ATK    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Hit01    || currentState.fullPathHash == NewPlayerController.ANISTS_Hit02     ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }
        
        NewPlayerController.GetController( ).ActionAttack ( );
    }

    public void ProtectSkill ( ) {
        
        // The guard is refused during the normal attack, any skill attack or the jump, but unlike
        // the other buttons it is allowed during a hit reaction.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);
        
        if (currentState.fullPathHash == NewPlayerController.ANISTS_N_ATK    || currentState.fullPathHash == NewPlayerController.ANISTS_S1_ATK   || 
            currentState.fullPathHash == NewPlayerController.ANISTS_S2_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S3_ATK    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_S4_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }
        
        // Starts a fixed 2-second countdown on the fifth button, then asks the controller to jump.
        StartCoroutine ( AttackSkillDelayTime ( 5, 2 ) );
        NewPlayerController.GetController( ).ActionJump ( );
    }

    public void AttackSkill_01 ( ) {
        
        // The same states that block NormalAttack block each skill. When a skill is allowed, its
        // cooldown overlay starts first and then the controller plays the skill.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);
        
        if (currentState.fullPathHash == NewPlayerController.ANISTS_S1_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S2_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_S3_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S4_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Hit01    || currentState.fullPathHash == NewPlayerController.ANISTS_Hit02    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }
        
        // Until Update has copied NewStageGM's values, _atkS1Time is 0 and the overlay appears and
        // disappears within this call.
        StartCoroutine ( AttackSkillDelayTime ( 1, _atkS1Time ) );
        NewPlayerController.GetController( ).ActionSkillAttack01 ( );
    }

    public void AttackSkill_02 ( ) {

        // Same gating as AttackSkill_01. The kind number 2 selects Attack2Blind and Attack2Time,
        // and the length is _atkS2Time.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);

        if (currentState.fullPathHash == NewPlayerController.ANISTS_S1_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S2_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_S3_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S4_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Hit01    || currentState.fullPathHash == NewPlayerController.ANISTS_Hit02    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }

        StartCoroutine ( AttackSkillDelayTime ( 2, _atkS2Time ) );
        NewPlayerController.GetController( ).ActionSkillAttack02 ( );
    }

    public void AttackSkill_03 ( ) {

        // Same gating as AttackSkill_01, with kind 3 and _atkS3Time.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);

        if (currentState.fullPathHash == NewPlayerController.ANISTS_S1_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S2_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_S3_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S4_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Hit01    || currentState.fullPathHash == NewPlayerController.ANISTS_Hit02    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }

        StartCoroutine ( AttackSkillDelayTime ( 3, _atkS3Time ) );
        NewPlayerController.GetController( ).ActionSkillAttack03 ( );
    }

    public void AttackSkill_04 ( ) {

        // Same gating as AttackSkill_01, with kind 4 and _atkS4Time.
        AnimatorStateInfo currentState  = animator.GetCurrentAnimatorStateInfo(0);

        if (currentState.fullPathHash == NewPlayerController.ANISTS_S1_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S2_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_S3_ATK   || currentState.fullPathHash == NewPlayerController.ANISTS_S4_ATK   ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Hit01    || currentState.fullPathHash == NewPlayerController.ANISTS_Hit02    ||
            currentState.fullPathHash == NewPlayerController.ANISTS_Jump ) {
            return;
        }

        StartCoroutine ( AttackSkillDelayTime ( 4, _atkS4Time ) );
        NewPlayerController.GetController( ).ActionSkillAttack04 ( );
    }

    
    /// <summary>
    /// Counts down in whole seconds. For _playTime 5, the fill goes 5/5, 4/5, 3/5, 2/5, 1/5 and the
    /// label 5 to 1, each held one second, and the overlay is hidden after about 5 seconds. A _kind
    /// outside 1 to 5 does nothing.
    /// </summary>
    IEnumerator AttackSkillDelayTime ( int _kind, int _playTime ) {
        
        switch ( _kind ) {

            case 1:{
                    
                    Attack1Blind.SetActive(true);
                    
                    for ( int _i = _playTime; _i > 0; _i-- ) {
                        
                        // The float casts avoid integer division, which would give a fill of 0 for
                        // every step after the first.
                        Attack1Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                        
                        Attack1Time.text    = _i.ToString();
                        
                        yield return new WaitForSeconds(1.0f);                         
                    }
                    
                    break;
                }
            
            case 2:{
                    
                    Attack2Blind.SetActive(true);
                    
                    for ( int _i = _playTime; _i > 0; _i-- ) {
                        
                        Attack2Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                        
                        Attack2Time.text    = _i.ToString();
                        
                        yield return new WaitForSeconds(1.0f);                         
                    }
                    
                    break;
                }
            
            case 3:{
                    
                    Attack3Blind.SetActive(true);
                    
                    for ( int _i = _playTime; _i > 0; _i-- ) {
                        
                        Attack3Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                        
                        Attack3Time.text    = _i.ToString();
                        
                        yield return new WaitForSeconds(1.0f);                         
                    }
                    
                    break;
                }
            
            case 4:{

                    Attack4Blind.SetActive(true);
                            
                    for ( int _i = _playTime; _i > 0; _i-- ) {

                        Attack4Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;

                        Attack4Time.text    = _i.ToString();
            
                        yield return new WaitForSeconds(1.0f);                         
                    }
            
                    break;
                }

            case 5:{
                    Attack5Blind.SetActive(true);
                    
                    for ( int _i = _playTime; _i > 0; _i-- ) {
                        
                        Attack5Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                        
                        Attack5Time.text    = _i.ToString();
                        
                        yield return new WaitForSeconds(1.0f);                         
                    }
                   
                    break;
                }
        }

        // The second switch hides the overlay once its loop has finished. The label text isn't
        // cleared and still reads 1.
        switch ( _kind ) {
            case 1: Attack1Blind.SetActive ( false ); break;
            case 2: Attack2Blind.SetActive ( false ); break;
            case 3: Attack3Blind.SetActive ( false ); break;
            case 4: Attack4Blind.SetActive ( false ); break;
            case 5: Attack5Blind.SetActive ( false ); break;
        }
    }

    /// <summary>
    /// With a positive time it shows the slot's blind, steps the fill down once per second (for 20:
    /// 20/20, 19/20 down to 1/20), and hides the blind after about 20 seconds. With 0 or less it
    /// only shows the blind and leaves it up. A _kind outside 1 to 4 does nothing.
    /// </summary>
    IEnumerator ItemDelayTime ( int _kind, int _playTime ) {

        if ( _playTime > 0 ) {
            switch ( _kind ) {
                case 1:{
                        
                        Item1Blind.SetActive(true);
                        
                        for ( int _i = _playTime; _i > 0; _i-- ) {
                            
                            // Float division again, so the fill shrinks evenly instead of dropping
                            // straight to 0.
                            Item1Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                            
                            yield return new WaitForSeconds(1f);                         
                        }
                        
                        break;
                    }
                    
                case 2:{
                        
                        Item2Blind.SetActive(true);
                        
                        for ( int _i = _playTime; _i > 0; _i-- ) {
                            
                            Item2Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                            
                            yield return new WaitForSeconds(1.0f);                         
                        }
                        
                        break;
                    }
                    
                    case 3:{
                        
                        Item3Blind.SetActive(true);
                        
                        for ( int _i = _playTime; _i > 0; _i-- ) {
                            
                            Item3Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;
                            
                            yield return new WaitForSeconds(1.0f);                         
                        }
                        
                        break;
                    }
                    
                    case 4:{
                        
                        Item4Blind.SetActive(true);
                        
                        for ( int _i = _playTime; _i > 0; _i-- ) {
                            
                            Item4Blind.GetComponent<UISprite>().fillAmount = ( float )_i / ( float )_playTime;

                            yield return new WaitForSeconds(1f);                         
                        }
                
                        break;
                    }   
            }
                
            // Runs only after a positive countdown, so the blind is hidden only when a timed
            // cooldown ends.
            switch ( _kind ) {
                case 1: Item1Blind.SetActive ( false ); break;
                case 2: Item2Blind.SetActive ( false ); break;
                case 3: Item3Blind.SetActive ( false ); break;
                case 4: Item4Blind.SetActive ( false ); break;
            }
         }
        else {
            // Used for presses on an empty slot. Nothing is waited on, so the coroutine finishes
            // in the same frame with the blind left showing.
            switch ( _kind ) {
                case 1: { Item1Blind.SetActive ( true ); break; }
                case 2: { Item2Blind.SetActive ( true ); break; }
                case 3: { Item3Blind.SetActive ( true ); break; }
                case 4: { Item4Blind.SetActive ( true ); break; }
            }
        }

    }
}
