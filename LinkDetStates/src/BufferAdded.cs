/*
 * Shows pooled popup indicators on the in-game UI when buffs are applied to the player. Awake
 * creates one parent object from rootTemplate and collects a runtime pool for each bufferSign
 * entry. OnAddBuffer maps a buffer type to a pool by fixed array index, so the order of bufferSign
 * matters. It allocates a popup, places it under the parent, restarts its animation and fills in
 * score, combo or friend details. The ghost buff also starts an 11-second countdown, which Update
 * runs down before clearing the ghost flags. Clear, which OnDestroy also calls, empties every pool
 * and destroys the parent.
 */
using UnityEngine;

public class BufferAdded : MonoBehaviour
{

	/// <summary>
	/// Order matters because OnAddBuffer reads fixed indices up to 35. Every entry needs an
	/// ssObjectPool component, because Awake calls GetComponent on it without a null check.
	/// </summary>
	public GameObject[] bufferSign;
	/// <summary>
	/// Runs parallel to bufferSign by index; set to null once Clear has run.
	/// </summary>
	protected ssObjectPool[] bufferSignPools;
	public GameObject rootTemplate;
	public GameObject bufferParent;
	/// <summary>
	/// Seconds left in the ghost countdown; OnAddBuffer sets it back to 11 each time a new ghost
	/// period starts.
	/// </summary>
	private float ghostTime = 11f;
	/// <summary>
	/// Gates the countdown in Update, so the timer only runs down while a ghost period is active.
	/// </summary>
	private bool ghostOn = false;
	private bool isGhost = false;
	private bool ghRemindAct = false;
	private bool bigBoostAct = false;
	private bool isMainCam = false;
	/// <summary>
	/// When false, OnAddBuffer returns null before it touches any pool or any ghost state.
	/// </summary>
	private bool bEnableUIShow = true;
	private ssScoreMgr _scoreMgr;
	
	public bool IsGhost {
		get { return isGhost; }
		set { isGhost = value; }
	}

	public bool GhRemindAct {
		get { return ghRemindAct; }
		set { ghRemindAct = value; }
	}

	public bool BigBoostAct {
		get { return bigBoostAct; }
		set { bigBoostAct = value; }
	}
	
	void Awake(){
		// Every allocated popup is parented here, and its rotation is copied from this object;
		// Clear destroys it.
		bufferParent = GameObject.Instantiate( rootTemplate, transform.position, Quaternion.identity ) as GameObject;
		bufferParent.layer = 8;

		// Stays 0 when there is no start-game data, so no bag buffs are found below.
		ulong ullBufferBag = 0;

		if( ssPlayerInfo.Instance.StartGameDataParam != null ) 
		{
			ullBufferBag = ssPlayerInfo.Instance.StartGameDataParam.ullBufferFlag;
		}

		bool bHasExtraGasBuff = false;

		if( ssUtil.HasBuffer( ullBufferBag , EBufferType.EBT_EXTRA_GAS_GIFT ) ) 
		{
			bHasExtraGasBuff = true;
		}

		// Index 4 is the pool that OnAddBuffer uses for EBT_GASSTATION. When the extra-gas gift
		// buff is in the bag, that entry's UISprite gets a different sprite name.
		bufferSignPools = new ssObjectPool[bufferSign.Length];
		for (int i = 0; i < bufferSignPools.Length; i++) {
			bufferSignPools [i] = bufferSign [i].GetComponent<ssObjectPool> ().RuntimePool;
			if( bHasExtraGasBuff && i == 4 && bufferSignPools [i] != null )
			{
				UISprite tmpSprite = bufferSign[i].GetComponent<UISprite>();

				if( tmpSprite != null )
				{
					tmpSprite.spriteName = "ItemIcon14Ex";
				}
			}
		}
	}

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Force-clears and drops each pool, then sets the array to null. A later call, such as the one
	/// from OnDestroy after an explicit Clear, then skips the loop.
	/// </summary>
	public void Clear() {
		if (bufferSignPools != null) 
		{
			for (int i = 0; i < bufferSignPools.Length; i++) {
				bufferSignPools [i].ForceClear ();
				bufferSignPools [i] = null;
			}

			bufferSignPools = null;
		}
		
		NGUITools.Destroy (bufferParent);
	}
	
	// Update is called once per frame
	void Update () {
		
		// At about 60 fps a fresh 11-second countdown lasts roughly 660 frames. On expiry it hides
		// the reminder and clears the ghost and reminder flags.
		if(ghostOn){
			ghostTime -= Time.deltaTime;
			if(ghostTime <= 0f){
				MenuInGame.Instance.remindHidePlay();
				ghostOn = false;
				isGhost = false;
				ghRemindAct = false;
			}
		}
	}
	
	public bool IsMainCam 
	{
		get { return isMainCam; }
		set { isMainCam = value; }
	}

	void OnDestroy()
	{
		Clear();
	}

	public void SetUIAddBufferEnable( bool bEnable )
	{
		bEnableUIShow = bEnable;
	}

	/// <summary>
	/// Returns the allocated popup, or null in three cases: the UI is disabled, the type has no
	/// mapping, or its case leaves the main pool null. trans gives the popup a transform to follow,
	/// friendID selects the portrait and name for friend popups, and eChaLevel selects the CHA
	/// variant and label colour.
	/// </summary>
	public GameObject OnAddBuffer (EBufferType bufferType, Transform trans = null, int score = 0,uint friendID = 0, ChaLevelType eChaLevel = ChaLevelType.Normal,
	                               bool comboScoreCritTriggered = false, int comboScoreCritMulti = 1) {

		if( ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode && !bEnableUIShow)
		{
			return null;
		}

		// Because this return comes before the switch, a ghost buff received while the UI is
		// disabled does not set IsGhost or start the countdown.
		if( !bEnableUIShow )
		{
			return null;
		}


		// bufferPools holds the main popup. curPools holds a second popup, which is only allocated
		// for types inside the racer HP enum range checked further down.
		ssObjectPool bufferPools = null;


		ssObjectPool curPools = null;
		switch (bufferType) {
			case EBufferType.EBT_BIGBOOST:
			{
				bufferPools = bufferSignPools[0];
			}
			break;
			case EBufferType.EBT_GHOST:
			{
				// A repeat ghost buff during an active ghost period does not restart the 11-second
				// timer; only the popup is shown again.
				if(!IsGhost){
					IsGhost = true;

					if (MenuInGame.HasInstance)
						MenuInGame.Instance.RemindPassInOut(true);
					ghostTime = 11f;
					ghostOn = true;
				}
				bufferPools = bufferSignPools[1];
			}
			break;
			case EBufferType.EBT_MAGNITUDE:
			{
				bufferPools = bufferSignPools[2];
			}
			break;
			case EBufferType.EBT_ANTICOLLISION:
			{
				bufferPools = bufferSignPools[3];
			}
			break;
			case EBufferType.EBT_GASSTATION:
			{

				// The gas-station popup is suppressed in the tutorial and in the friend-relay and
				// ghost-rider timeline states; a null pool makes the method return null.
				if( ssGame.bTutorial || ( ssGameWorld.Instance != null && ( 
				    ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.FRIEND_RELAY ||
				    ssGameWorld.Instance.m_GameTimeLineState == ssGameWorld.GameTimelineState.GHOST_RIDER ) ) )
				{
					bufferPools = null;
				}
				else
				{
				
					bufferPools = bufferSignPools[4];
				}
			}
			break;	
			case EBufferType.EBT_CHA:
            {
                // For the left-side CHA popup, Good uses pool 19, Great 21, Perfect 23 and any
                // other level 6. The right side below uses 20, 22, 24 and 5.
                switch (eChaLevel)
                {
                    case ChaLevelType.Good:
                        bufferPools = bufferSignPools[19];
                        break;
                    case ChaLevelType.Great:
                        bufferPools = bufferSignPools[21];
                        break;
                    case ChaLevelType.Perfect:
                        bufferPools = bufferSignPools[23];
                        break;
                    default:
                        bufferPools = bufferSignPools[6];
                        break;
                }
            }
			break;	
			case EBufferType.EBT_CHA_RIGHT:
            {
                switch (eChaLevel)
                {
                    case ChaLevelType.Good:
                        bufferPools = bufferSignPools[20];
                        break;
                    case ChaLevelType.Great:
                        bufferPools = bufferSignPools[22];
                        break;
                    case ChaLevelType.Perfect:
                        bufferPools = bufferSignPools[24];
                        break;
                    default:
                        bufferPools = bufferSignPools[5];
                        break;
                }
            }
			break;	
			case EBufferType.EBT_EMERGENT_GAS:
			{
				if( ssGame.bTutorial )
				{
					bufferPools = null;
				}
				else
					bufferPools = bufferSignPools[7];
			}
			break;	
			case EBufferType.EBT_TaxiLaugh:
			{
				bufferPools = bufferSignPools[8];
			}
			break;	
			case EBufferType.EBT_ACCUM_BOOST:
			{
				bufferPools = bufferSignPools[9];
			}
			break;	
			case EBufferType.EBT_ENERGY_BOMB:
			{
				bufferPools = bufferSignPools[10];
			}
			break;	
			case EBufferType.EBT_TaxiFriendLaugh:
			{
				bufferPools = bufferSignPools[11];
			}
			break;
			// Pool 13 is only allocated if this type falls inside the enum range checked by the HP
			// block further down.
			case EBufferType.EBT_RacerSkillStart:
			{
				bufferPools = bufferSignPools[12];
				curPools = bufferSignPools[13];
			}
			break;

			case EBufferType.EBT_SkillOil:
			{
				bufferPools = bufferSignPools[14];
			}
			break;
				
			case EBufferType.EBT_RacerAddBossBattleHp:
			{
				
				bufferPools = bufferSignPools[12];
				
				// Racer 20012 uses pool 27 only when the array is long enough to hold it;
				// otherwise it falls back to pool 15 like other racers.
				if(ssPlayerInfo.CurRacerID == 20012 && bufferSignPools.Length > 27)
				{
					curPools = bufferSignPools[27];
				}
				else
				{
					curPools = bufferSignPools[15];
				}
				
				
			}
			break;
			// Only curPools is set here, so no main popup is allocated and the method returns null
			// for this type.
			case EBufferType.EBT_RacerHasteFly:
			{
				if(ssPlayerInfo.CurRacerID == 20015)
				{
					curPools = bufferSignPools[35];
				}
				else
				{
					curPools = bufferSignPools[16];
				}
			}
			break;
			case EBufferType.EBT_COLLISION_TURBO:
			{
				bufferPools = bufferSignPools[17];
			}
			break;
			case EBufferType.EBT_RANDOMBUFFER_ADDGAS:
			{
				bufferPools = bufferSignPools[18];
			}
			break;
		case EBufferType.EBT_RelayCarAddOil:
			{
				bufferPools = bufferSignPools[25];
			}
			break;
		case EBufferType.EBT_PickUpAwardLevelItem:// 接受福袋加分 显示分数
		    {
			    bufferPools = bufferSignPools[26];
		    }
			break;
        case EBufferType.EBT_CLIENT_USE_ONLY:
            {
                bufferPools = bufferSignPools[28];
            }
            break;
			case EBufferType.EBT_FIRE_BALLOON_BAD: //高级气球火焰
			{
				bufferPools = bufferSignPools[29];
			}
			break;
			case EBufferType.EBT_THEMETRACK_BONUS: // 跑道bonus
			{
				bufferPools = bufferSignPools[30];
			}
			break;
		case EBufferType.EBT_AntiGraBeamBubble1:
			{
				bufferPools = bufferSignPools[31];
			}
			break;
		case EBufferType.EBT_AntiGraBeamBubble2:
			{
				bufferPools = bufferSignPools[32];
			}
			break;
		case EBufferType.EBT_AntiGraBeamBubble3:
			{
				bufferPools = bufferSignPools[33];
			}
			break;
		// Both combo types share pool 34.
		case EBufferType.EBT_COMBO_CRAZYPASS:
		case EBufferType.EBT_COMBO_ACCUMULATE:
			{
				bufferPools = bufferSignPools[34];
			}
			break;
		}
		
		GameObject curBuffer = null;

		// Each popup gets the UI camera on its anchor, a zeroed position and the parent's rotation
		// before it is parented. Reset then restarts its lifetime and clears its captured offset.
		// Every pooled prefab must carry BufferSpriteAnim, because the lookup result is used
		// without a null check.
		if ( null != bufferPools )
		{
			curBuffer = bufferPools.Alloc();
			UIAnchor curAnchor = curBuffer.GetComponent<UIAnchor>();
			if (curAnchor!= null)
			{
				curAnchor.uiCamera = ssGameWorld.Instance.uiCamera;
			}
			curBuffer.transform.position = ssUtil.ZeroVect;
			curBuffer.transform.rotation = bufferParent.transform.rotation;
			curBuffer.transform.parent = bufferParent.transform;
			
			BufferSpriteAnim tmpAnim = curBuffer.GetComponent<BufferSpriteAnim>();
			tmpAnim.Reset();
        }

		if(curBuffer){
			// The CHA layouts apply to both CHA types, and to any type at all while the
			// combo-accumulate buff is active.
			if (bufferType == EBufferType.EBT_CHA_RIGHT || bufferType == EBufferType.EBT_CHA || ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE))
			{
				Transform commonChaTrans = curBuffer.transform.FindChild("CommonCha");
				Transform chaComboCritScoreTrans = curBuffer.transform.FindChild("ChaComboCritScore");
				Transform chaComboMultiScoreTrans = curBuffer.transform.FindChild("ChaComboMultiScore");

                // Three layouts exclude each other: crit, then combo-accumulate, then common. For
                // example, with a crit multiplier of 2 and a score of 150, the crit child shows
                // sprite "InGame_Fontcrit2" and label "+150".
                if (comboScoreCritTriggered)
				{
					if(null != commonChaTrans) commonChaTrans.gameObject.SetActiveRecursively(false);
					if(null != chaComboMultiScoreTrans) chaComboMultiScoreTrans.gameObject.SetActiveRecursively(false);

					if( null != chaComboCritScoreTrans){
						Transform numTrans = chaComboCritScoreTrans.FindChild("ChaCombo");
						Transform scoreTrans = chaComboCritScoreTrans.FindChild("ChaScore");
						if(null != numTrans )numTrans.GetComponent<UISprite>().spriteName = "InGame_Fontcrit"+comboScoreCritMulti;
						if(null != scoreTrans )scoreTrans.GetComponent<UILabel>().text = "+" + score.ToString();
					}
				}
				else if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE))
				{
					// Shortens this popup to 0.5 seconds. The next Reset restores the lifetime
					// captured in its Awake.
					curBuffer.transform.localScale = Vector3.one;
					BufferSpriteAnim anime = curBuffer.transform.GetComponent<BufferSpriteAnim>();
					if(anime)
						anime.lifeTime = 0.5f;

					if(null != chaComboCritScoreTrans) chaComboCritScoreTrans.gameObject.SetActiveRecursively(false);
					if(null != commonChaTrans) commonChaTrans.gameObject.SetActiveRecursively(false);
					if( null != chaComboMultiScoreTrans){
						Transform numTrans = chaComboMultiScoreTrans.FindChild("ChaCombo");
						Transform scoreTrans = chaComboMultiScoreTrans.FindChild("ChaScore");
						if(null != numTrans )
							{
							if(comboScoreCritMulti == 2 || comboScoreCritMulti == 3 || comboScoreCritMulti == 5)
								{
									numTrans.GetComponent<UISprite>().spriteName = "InGame_FontComboMore"+comboScoreCritMulti;
								}
							else
								{
									numTrans.GetComponent<UISprite>().spriteName = "InGame_FontComboMore"+comboScoreCritMulti;
								}
							}
						if(null != scoreTrans )scoreTrans.GetComponent<UILabel>().text = "+" + score.ToString();
					}
				}
				else
				{
					if(null != chaComboCritScoreTrans) chaComboCritScoreTrans.gameObject.SetActiveRecursively(false);
					if(null != chaComboMultiScoreTrans) chaComboMultiScoreTrans.gameObject.SetActiveRecursively(false);

					if(null != commonChaTrans){
						// A score of 0 or less leaves the score label empty.
						if(score > 0){
							commonChaTrans.FindChild("ChaScore").GetComponent<UILabel>().text = "+" + score.ToString();
						}
						else{
							commonChaTrans.FindChild("ChaScore").GetComponent<UILabel>().text = string.Empty; 
						}
					}
					// Colour priority is orange while crazy pass is active, then gold for any
					// level other than Normal, and otherwise white.
					if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS))
					{
						commonChaTrans.FindChild("ChaScore").GetComponent<UILabel>().color = new Color(1f, 0.6353f, 0f);
					}
					else if (eChaLevel != ChaLevelType.Normal)
					{
                        commonChaTrans.FindChild("ChaScore").GetComponent<UILabel>().color = new Color(1f, 0.8196f, 0.345f);
					}
					else
					{
						commonChaTrans.FindChild("ChaScore").GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
					}
				}
			}
			else if(bufferType == EBufferType.EBT_TaxiFriendLaugh){
				// Sets the default portrait first, so something is shown until GetPortraitByID
				// fills in the friend's portrait.
				TaxiSpriteAnim animeScipt = curBuffer.GetComponent<TaxiSpriteAnim>();
				animeScipt.SetDefaultPortrait();
                ssNetTextureMgr.Instance.GetPortraitByID(friendID, ref animeScipt.Portrait, true);

				UILabel playerName = curBuffer.transform.FindChild("PlayerName").GetComponent<UILabel>();
				playerName.text = StringUtility.UTF8BytesToString( ref ssFriendData.m_FriendList[friendID].szName);
			}
			else if( bufferType == EBufferType.EBT_THEMETRACK_BONUS )
			{
				// The theme-track bonus hides the ChaNum child and shows only "+score" under
				// CommonCha.
				Transform commonChaTrans = curBuffer.transform.FindChild("CommonCha");

				if( null != commonChaTrans )
				{
					Transform numTrans = commonChaTrans.FindChild("ChaNum");
					if( numTrans )
					{
						numTrans.gameObject.SetActiveRecursively( false );
					}

					Transform scoreTrans = commonChaTrans.FindChild("ChaScore");

					if( scoreTrans )
					{
						scoreTrans.GetComponent<UILabel>().text = "+" + score.ToString();
					}
				}
			}

		}

		// This check depends on EBufferType values being ordered, with the HP-related types lying
		// between these two members.
		if( bufferType >= EBufferType.EBT_RacerAddBossBattleHp && bufferType <= EBufferType.EBT_RacerAddRelayHp ) 
		{
			if(curPools != null )
			{
				GameObject hpBuffer = curPools.Alloc();
				UIAnchor hpAnchor = hpBuffer.GetComponent<UIAnchor>();
				if (hpAnchor!= null)
				{
					hpAnchor.uiCamera = ssGameWorld.Instance.uiCamera;
				}
				hpBuffer.transform.position = ssUtil.ZeroVect;
				hpBuffer.transform.rotation = bufferParent.transform.rotation;
				hpBuffer.transform.parent = bufferParent.transform;
				
				BufferSpriteAnim hpAnim = hpBuffer.GetComponent<BufferSpriteAnim>();
				hpAnim.Reset();

			}
		}

		// A TaxiSpriteAnim follow target takes precedence; BufferSpriteAnim.CustomTransform is
		// only set when there is no TaxiSpriteAnim.
		if (trans != null && curBuffer)
		{
			TaxiSpriteAnim tmpAnim = curBuffer.GetComponent<TaxiSpriteAnim>();
			if(tmpAnim)
			{
				tmpAnim.TaxiTras = trans;
			}
			else
			{
				BufferSpriteAnim spriteAnim = curBuffer.GetComponent<BufferSpriteAnim>();
				if(spriteAnim)
				{
					spriteAnim.CustomTransform = trans;
				}
			}
		}

		return curBuffer;
	}

	ssScoreMgr scoreMgr
	{
		get {
			if (_scoreMgr == null) {
				_scoreMgr = ssScoreMgr.Instance;
			}
			return _scoreMgr;
		}
	}
}
