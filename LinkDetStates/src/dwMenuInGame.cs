/*
 * Runs the in-race HUD: Start builds rank rows, hides round tips and applies the saved camera
 * type, and Update refreshes speed, elapsed race time, lap, N2O bar and rank rows each frame.
 * Button callbacks store pressed flags in public fields and move tutorial steps forward, and the
 * N2O button picks small boost, N2O, super N2O or stop from the unit's status. Managers are
 * fetched from GamePub on first read and cached. StartCountDown hands off to the dwCountDown,
 * which later calls EndCountDown here to switch the game into the InRacing step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class dwMenuInGame : MenuComponent<dwMenuInGame>
{
	private const int TotalRankItemCount = 5;
	
	#region MGR
	private IInGameMgr _mInGameMgr;
	/// <summary>
	/// Each manager getter below caches the first non-null module; while the lookup returns null it
	/// is retried on every read.
	/// </summary>
	private IInGameMgr mInGameMgr 
	{
		get
		{
			if (_mInGameMgr == null)
			{
				_mInGameMgr = GamePub.GetInstance().GetModule<IInGameMgr>() as IInGameMgr;
			}
			return _mInGameMgr;
		}
	}
	
	private IVehicleMgr _mVehicleMgr;
	private IVehicleMgr mVehicleMgr 
	{
		get
		{
			if (_mVehicleMgr == null)
			{
				_mVehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>() as IVehicleMgr;
			}
			return _mVehicleMgr;
		}
	}

	private IVehicle _mMyVehicle = null;
	/// <summary>
	/// Once a vehicle is found it is kept, so later reads return that same vehicle.
	/// </summary>
	private IVehicle mMyVehicle
	{
		get
		{
			if (_mMyVehicle == null)
			{
				_mMyVehicle = GamePub.GetInstance().GetModule<IVehicleMgr>().GetMyVehicle();
			}
			return _mMyVehicle;
		}
	}
	
	private IN2oUnit _mMyN2oUnit = null;
	/// <summary>
	/// Depends on mMyVehicle; if no IN2oMgr module exists the unit stays null and every N2O update
	/// and press does nothing.
	/// </summary>
	private IN2oUnit mMyN2oUnit
	{
		get
		{
			if (_mMyN2oUnit == null)
			{
				IN2oMgr N2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
				if (N2oMgr != null)
				{
					_mMyN2oUnit = N2oMgr.GetN2oUnit(mMyVehicle);
				}
			}
			return _mMyN2oUnit;
		}
	}
	
	private IViewInGameDrift _mViewInGame;
	private IViewInGameDrift mViewInGame
	{
		get
		{
			if (_mViewInGame == null)
			{
				_mViewInGame = GamePub.GetInstance().GetModule<IViewInGameDrift>();
			}
			return _mViewInGame;
		}
	}
	private IActorMgr _mActorMgr;
	private IActorMgr mActorMgr 
	{
		get
		{
			if (_mActorMgr == null)
			{
				_mActorMgr = GamePub.GetInstance().GetModule<IActorMgr>() as IActorMgr;
			}
			return _mActorMgr;
		}
	}
	private IDwInGameTutorialMgr _mTutorialMgr;
	private IDwInGameTutorialMgr mTutorialMgr
	{
		get
		{
			if (_mTutorialMgr == null)
			{
				_mTutorialMgr = GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>();
			}
			return _mTutorialMgr;
		}
	}
	
	private IDataStatisticsMgr _mDataStatisticsMgr;
	private IDataStatisticsMgr mDataStatisticsMgr
	{
		get
		{
			if (_mDataStatisticsMgr == null)
			{
				_mDataStatisticsMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>() as IDataStatisticsMgr;
			}
			return _mDataStatisticsMgr;
		}
	}
	
	private IGameBehaviourMgr _mGameBehaviourMgr;
	private IGameBehaviourMgr mGameBehaviourMgr
	{
		get
		{
			if(_mGameBehaviourMgr == null)
			{
				_mGameBehaviourMgr = GamePub.GetInstance().GetModule<IGameBehaviourMgr>() as IGameBehaviourMgr;
			}
			return _mGameBehaviourMgr;
		}
	}
	
	private ICameraMgr _mCameraMgr;
	private ICameraMgr mCameraMgr
	{
		get
		{
			if (_mCameraMgr == null)
			{
				_mCameraMgr = GamePub.GetInstance().GetModule<ICameraMgr>() as ICameraMgr;
			}
			return _mCameraMgr;
		}
	}
	#endregion
	
	public GameObject LeftButton;
	public GameObject RightButton;
	public GameObject LeftDriftButton;
	public GameObject RightDriftButton;
	public GameObject LeftN2oButton;
	public GameObject RightN2oButton;

	/// <summary>
	/// Set by the button callbacks below and all cleared together by ClearInPutInfo.
	/// </summary>
	[HideInInspector] 
	public bool bLeftBtnPressed;
	[HideInInspector] 
	public bool bRightBtnPressed;
	[HideInInspector] 
	public bool bLeftDriftBtnPressed;
	[HideInInspector] 
	public bool bRightDriftBtnPressed;
	
	public UILabel VehicleSpeedLabel;
	public UILabel TimeLabel;
	
	// N2O effect
	public GameObject N2oEffectSuperN2oLeft;
	public GameObject N2oEffectSuperN2oRight;
	public GameObject N2oEffectPressLeft;
	public GameObject N2oEffectPressRight;
	public GameObject N2oEffectStillLeft;
	public GameObject N2oEffectStillRight;
	
	public UIFilledSprite N2oSprite;
	public UIFilledSprite N2oSpriteSuperN2oMin;
	public UIFilledSprite N2oSpriteSuperN2oMax;
	
	public Animation N2oAnimation;
	/// <summary>
	/// Starts at DeActive, so a unit that is still inactive on the first frame plays no bar
	/// animation.
	/// </summary>
	private N2oStatu LastN2oStatu = N2oStatu.DeActive;
	
	// N2O bar burn vfx
	public GameObject N2oBarUseEffect;
	public GameObject N2oBarburnEffect;
	public Transform N2oBarburnStartPoint;
	public Transform N2oBarburnMiddlePoint;
	public Transform N2oBarburnEndPoint;
	
	public dwCountDown mCountDown;
	
	// Round
	public UILabel RoundLabel;
	
	//Rank_begin
	public Transform RankRoot;
	public dwInGameRankItem RankItemTemp;
	/// <summary>
	/// Holds at most TotalRankItemCount rows; filled once by InitRank.
	/// </summary>
	private List<dwInGameRankItem> RankItemList = new List<dwInGameRankItem>();
	/// <summary>
	/// Rebuilt every frame by UpdateRank with the ranks held by my team, in ascending order.
	/// </summary>
	private List<int> RankList = new List<int>();
	//Rank_end
	
	//碎屏效果_begin
	public GameObject BrokenScreenEffect;
	//碎屏效果_end
	public GameObject RoundTips;				// 圈数提示窗ui
	public UILabel CurRoundNum;					// 当前圈数
	public UISprite TotalRoundNum;				// 总共圈数
	
	public UISlicedSprite UICamerType;			// 当前视角类型
	
	private NssFollowVehicleType ECurFollowCameraType;
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
	void Awake()
	{
	}
	
	/// <summary>
	/// Raises the start event.
	/// </summary>
	void Start()
	{
		InitRank();
		InitRoundTips();
		HideRoundTips();
		InitCamera();
	}
	
	public override void RebuildWidget()
	{
		// Resets tutorial-driven button visibility, hides the broken screen and turns all N2O
		// effects off.
		InitTutorial();
		
		HideBrokenScreenEffect();
		
		InitN2oButtonEffect();
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateSpeedLabel();
		UpdateTimeLabel();
		UpdateRoundLabel();
		UpdateMyN2oState();
		UpdateRank();
	}
	
	public void OnPause()
	{
		if(ssGame.Instance != null)
		{
			if(mViewInGame.CanShowPauseMenu())
			{
				ssGame.Instance.SetPause(true);
			}
		}
	}
	
	public void OnLeftBtnPress(bool isPress)
	{
		bLeftBtnPressed = isPress;
	}
	
	public void OnRightBtnPress(bool isPress)
	{
		bRightBtnPressed = isPress;
		
		if (mTutorialMgr.InTutorial() && mTutorialMgr.InStep(EDWTUTORIALSTEP.Move_Talk))
		{
			mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.Move_End);
		}
	}
	
	public void OnLeftDriftBtnPress(bool isPress)
	{
		if (mTutorialMgr.InTutorial() && mTutorialMgr.InStep(EDWTUTORIALSTEP.Drift_Talk))
		{
			mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.Drift_End);
		}
		
		bLeftDriftBtnPressed = isPress;
	}
	
	public void OnRightDriftBtnPress(bool isPress)
	{
		bRightDriftBtnPressed = isPress;
	}
	
	public void ClearInPutInfo()
	{
		bLeftBtnPressed = false;
		bRightBtnPressed = false;
		bLeftDriftBtnPressed = false;
		bRightDriftBtnPressed = false;
	}
	
	private void UpdateSpeedLabel()
	{
		if (VehicleSpeedLabel && mMyVehicle != null && mMyVehicle.ECU != null)
		{
			// The uint cast drops the fraction, so 87.9 km/h shows as "87".
			VehicleSpeedLabel.text = ((uint)mMyVehicle.ECU.ReadVehicleKMPH()).ToString();
		}
	}
	
	private void UpdateTimeLabel()
	{
		if (TimeLabel && mVehicleMgr != null)
		{
			// The elapsed value is scaled by 0.001 before formatting, so 83500 becomes 83.5
			// seconds.
			TimeLabel.text = NssTools.GetDeltaMinuteString((float)mDataStatisticsMgr.GetSinceRacingStartTime() * 0.001f);
		}
	}
	
	public void InitN2oButtonEffect()
	{
		HideN2oEffectSuperN2o();
		HideN2oEffectPress();
		HideN2oEffectStill();
		if (N2oBarUseEffect)
		{
			N2oBarUseEffect.SetActiveRecursively(false);
		}
		if (N2oBarburnEffect)
		{
			N2oBarburnEffect.SetActiveRecursively(false);
		}
	}
	
	private void ShowN2oEffectSuperN2o()
	{
		// The active checks skip objects already in the wanted state, since these show and hide
		// calls run every frame from UpdateMyN2oState.
		if (N2oEffectSuperN2oLeft && !N2oEffectSuperN2oLeft.active)
		{
			N2oEffectSuperN2oLeft.SetActiveRecursively(true);
		}
		
		if (N2oEffectSuperN2oRight && !N2oEffectSuperN2oRight.active)
		{
			N2oEffectSuperN2oRight.SetActiveRecursively(true);
		}
	}
	
	private void HideN2oEffectSuperN2o()
	{
		if (N2oEffectSuperN2oLeft && N2oEffectSuperN2oLeft.active)
		{
			N2oEffectSuperN2oLeft.SetActiveRecursively(false);
		}
		
		if (N2oEffectSuperN2oRight && N2oEffectSuperN2oRight.active)
		{
			N2oEffectSuperN2oRight.SetActiveRecursively(false);
		}
	}
	
	private void ShowN2oEffectPress()
	{
		if (N2oEffectPressLeft)
		{
			N2oEffectPressLeft.SetActiveRecursively(true);
		}
		
		if (N2oEffectPressRight)
		{
			N2oEffectPressRight.SetActiveRecursively(true);
		}
		
		// Restarting the timer keeps the press effect visible until 1 s after the last press,
		// however often the button is hit.
		CancelInvoke("HideN2oEffectPress");
		Invoke("HideN2oEffectPress", 1.0f);
	}
	
	private void HideN2oEffectPress()
	{
		if (N2oEffectPressLeft)
		{
			N2oEffectPressLeft.SetActiveRecursively(false);
		}
		
		if (N2oEffectPressRight)
		{
			N2oEffectPressRight.SetActiveRecursively(false);
		}
	}
	
	private void ShowN2oEffectStill()
	{
		if (N2oEffectStillLeft && !N2oEffectStillLeft.active)
		{
			N2oEffectStillLeft.SetActiveRecursively(true);
		}
		
		if (N2oEffectStillRight && !N2oEffectStillRight.active)
		{
			N2oEffectStillRight.SetActiveRecursively(true);
		}
	}
	
	private void HideN2oEffectStill()
	{
		if (N2oEffectStillLeft && N2oEffectStillLeft.active)
		{
			N2oEffectStillLeft.SetActiveRecursively(false);
		}
		
		if (N2oEffectStillRight && N2oEffectStillRight.active)
		{
			N2oEffectStillRight.SetActiveRecursively(false);
		}
	}
	
	public void OnN2oButtonPress()
	{
		// The three tutorial checks are separate ifs, so any step matching the current one
		// advances.
		if (mTutorialMgr.InTutorial())
		{
			if (mTutorialMgr.InStep(EDWTUTORIALSTEP.MiniBoost_Talk))
			{
				mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.MiniBoost_End);
			}
			if (mTutorialMgr.InStep(EDWTUTORIALSTEP.N2oUse_Talk))
			{
				mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.N2oUse_End);
			}
			if (mTutorialMgr.InStep(EDWTUTORIALSTEP.SuperN2o_Talk))
			{
				mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.SuperN2o_End);
			}
		}
		
		ShowN2oEffectPress();
		
		if (mMyN2oUnit != null)
		{
			N2oInfo Info = mMyN2oUnit.GetN2oInfo();
			// DeActive uses a stored small boost first, else normal N2O; ActiveN2o upgrades to
			// super N2O; any other status stops N2O. The early returns block only the activation,
			// since the press effect at ShowN2oEffectPress has already run.
			switch (Info.statu)
			{
			case N2oStatu.DeActive:
				{
					if (Info.HasSmallBoost)
					{
						mMyN2oUnit.ActiveSmallBoost();
					}
					else
					{
            			if (mTutorialMgr.InTutorial() && mTutorialMgr.CanUseN2o() == false)
			            {
							return;
						}
					
						mMyN2oUnit.ActiveN2o();
					}
					break;
				}
				
			case N2oStatu.ActiveN2o:
				{
					if (mTutorialMgr.InTutorial() && mTutorialMgr.InStep(EDWTUTORIALSTEP.N2oUse_End))
			        {
						return;
					}
					
					mMyN2oUnit.ActiveSuperN2o();
			
					break;
				}
			
			default:
				{
					mMyN2oUnit.StopN2o();
					break;
				}
			}
		}
	}
	
	private void UpdateMyN2oState()
	{
		if (N2oSprite && mMyN2oUnit != null)
		{
			N2oInfo N2oInfo = mMyN2oUnit.GetN2oInfo();

			// Bar fill as a fraction, e.g. 30 of 120 gives 0.25.
			float fPercent = N2oInfo.CurN2o / N2oInfo.MaxN2o;

			// 80% ~ 90% 阴影
			if (N2oInfo.statu == N2oStatu.ActiveN2o)
			{
				// Both shadow ends are capped at the current amount, so the shadow never runs past
				// the bar; with Max 100, MinSuper 80, MaxSuper 90 and Cur 85 the fills are 0.8 and
				// 0.85, and since 80 < 85 < 90 the super effect shows.
				N2oSpriteSuperN2oMin.fillAmount = Mathf.Min(N2oInfo.MinSuperN2o, N2oInfo.CurN2o)/ N2oInfo.MaxN2o;
				N2oSpriteSuperN2oMax.fillAmount = Mathf.Min(N2oInfo.MaxSuperN2o, N2oInfo.CurN2o) / N2oInfo.MaxN2o;
				if (N2oInfo.MinSuperN2o < N2oInfo.CurN2o && N2oInfo.CurN2o < N2oInfo.MaxSuperN2o)
				{
					ShowN2oEffectSuperN2o();
				}
				else
				{
					HideN2oEffectSuperN2o();
				}
			}
			else
			{
				N2oSpriteSuperN2oMin.fillAmount = 0.0f;
				N2oSpriteSuperN2oMax.fillAmount = 0.0f;
			}
			
			N2oSprite.fillAmount = fPercent;
			
			// 根据位置更新burn vfx的位置
			if (N2oBarburnEffect != null)
			{
                // The burn effect tracks the bar tip along two segments: fPercent 0.25 puts it
                // halfway from start to middle, 0.75 halfway from middle to end.
                if (N2oInfo.statu != N2oStatu.DeActive && N2oBarburnStartPoint != null && N2oBarburnEndPoint != null)
				{
					// 显示vfx
					if (!N2oBarburnEffect.active)
					{
						N2oBarburnEffect.SetActiveRecursively(true);
					}
					
					// 设置位置
					if (fPercent < 0.5f)
					{
						N2oBarburnEffect.transform.position = Vector3.Lerp(N2oBarburnStartPoint.position, N2oBarburnMiddlePoint.position, fPercent * 2.0f);
					}
					else
					{
						N2oBarburnEffect.transform.position = Vector3.Lerp(N2oBarburnMiddlePoint.position, N2oBarburnEndPoint.position, (fPercent - 0.5f) * 2.0f);
					}
				}
				else
				{
					// 隐藏vfx
					if (N2oBarburnEffect.active)
					{
						N2oBarburnEffect.SetActiveRecursively(false);
					}
				}
			}
			
			// n2o status
			if (N2oInfo.statu != LastN2oStatu)
			{
				LastN2oStatu = N2oInfo.statu;
				
				if (LastN2oStatu == N2oStatu.DeActive)
				{
					N2oAnimation.Stop("N2oBar");
					N2oAnimation.Play("N2oBar_end");
					if (N2oBarUseEffect)
					{
						N2oBarUseEffect.SetActiveRecursively(false);
					}
				}
				else
				{
					N2oAnimation.Stop("N2oBar_end");
					N2oAnimation.Play("N2oBar");
					if (N2oBarUseEffect)
					{
						N2oBarUseEffect.SetActiveRecursively(true);
					}
				}
				// Any status other than ActiveN2o hides the super effect, even if the shadow
				// window was met on the previous frame.
				if (N2oInfo.statu != N2oStatu.ActiveN2o)
				{
					HideN2oEffectSuperN2o();
				}
			}
			
			// mini boost
			if (N2oInfo.HasSmallBoost)
			{
				if (mTutorialMgr.InTutorial() && mTutorialMgr.InStep(EDWTUTORIALSTEP.Drift_End))
				{
					mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.MiniBoost_Talk);
				}
				ShowN2oEffectStill();
			}
			else
			{
				HideN2oEffectStill();
			}
		}
	}
	
	public void ShowN2oBarTutorialArrow(bool bShow)
	{
		if (bShow)
		{
			// The arrow is placed at the burn effect's current local position inside its parent,
			// so it points at wherever the bar tip is.
			ssUtil.HelpTips.CreateHelpArrow(
				N2oBarburnEffect.transform.parent,
				N2oBarburnEffect.transform.localPosition.x,
				N2oBarburnEffect.transform.localPosition.y,
				0.0f);
		}
		else
		{
			ssUtil.HelpTips.HideHelpArrow();
		}
	}
	
	public void ShowBubble(EDriftWorldBubbleType eBubbleType)
	{
		if (mViewInGame != null)
		{
			mViewInGame.ShowBubble(eBubbleType);
		}
	}
	
	public void StartCountDown()
	{
		if (mCountDown != null)
		{
			mCountDown.StartCountDown();
		}
	}
	
	public void EndCountDown()
	{
		if (mInGameMgr != null)
		{
			// Called by dwCountDown once its 3 s have passed.
			mInGameMgr.EnterStep(InGameStep.InRacing);
		}
	}
	
	private void UpdateRoundLabel()
	{
		if (RoundLabel != null && mMyVehicle != null)
		{
			int Total = mDataStatisticsMgr.GetTotalRoundNum();
			// The lap is clamped into 1..Total, so a count of 0 before the first line shows "1/3"
			// and 4 of 3 shows "3/3".
			int CurRound = Mathf.Clamp(mMyVehicle.ECU.GetCurRoundCount(), 1, Total);
			RoundLabel.text = CurRound.ToString() + "/" + Total.ToString();
		}
	}
	
	private void InitRank()
	{
		RankItemList.Clear();
		
		IActorTeam MyTeam = mActorMgr.GetActorTeam(ActorTeamType.TeamTypeMine);
		int ActorNum = MyTeam.GetActorCount();
		
		// Rows are built only when my team has two or more actors, at most five of them; otherwise
		// the whole rank root is hidden.
		if (RankItemTemp != null && ActorNum >= 2)
		{
			for (int i = 0; i < TotalRankItemCount && i < ActorNum; ++i)
			{
				dwInGameRankItem Item = UnityEngine.Object.Instantiate(RankItemTemp) as dwInGameRankItem;
				if (Item)
				{
					Item.transform.parent = RankRoot;
					Item.transform.localScale = Vector3.one;
					Item.transform.localPosition = Vector3.zero;
					// Row i is bound to team actor i; it starts at zero local position and its
					// first UpdateRank moves it into its slot.
					Item.initVehicleRank(MyTeam.GetActor(i));
					RankItemList.Add(Item);
				}
			}
		}
		else if (RankRoot)
		{
			RankRoot.gameObject.SetActiveRecursively(false);
		}
	}
	
	private void UpdateRank()
	{
		RankList.Clear();
		
		IActorTeam MyTeam = mActorMgr.GetActorTeam(ActorTeamType.TeamTypeMine);
		IDWRankMgr RankMgr = mActorMgr.GetRankMgr();
		int ActorNum = RankMgr.GetActorNum();
		// Ranks run from 1 to ActorNum, so RankList comes out ascending.
		for (int i = 1; i <= ActorNum; ++i)
		{
			IActor Actor = RankMgr.GetActorByRank(i);
			if (MyTeam.ContainsActor(Actor))
			{
				RankList.Add(i);
			}
		}

		int ItemNum = RankItemList.Count;
		for (int i = 0; i < ItemNum; ++i)
		{
			RankItemList[i].UpdateRank(RankList);
		}
	}
	
	private void InitTutorial()
	{
		// In the StartEnemySkill_End tutorial step the N2O and drift buttons start hidden.
		if (mTutorialMgr.InTutorial() && mTutorialMgr.InStep(EDWTUTORIALSTEP.StartEnemySkill_End))
		{
			ShowN2oButton(false);
			ShowDriftButton(false);
		}
	}
	
	public void ShowN2oButton(bool bShow)
	{
		LeftN2oButton.SetActiveRecursively(bShow);
		RightN2oButton.SetActiveRecursively(bShow);
		// Showing or hiding the buttons also resets every N2O effect to off.
		InitN2oButtonEffect();
	}
	
	public void ShowDriftButton(bool bShow)
	{
		LeftDriftButton.SetActiveRecursively(bShow);
		RightDriftButton.SetActiveRecursively(bShow);
	}
	
	public void ShowBrokenScreenEffect(float ShowTime = 0)
	{
		if (BrokenScreenEffect)
		{
			BrokenScreenEffect.SetActiveRecursively(true);
			// With ShowTime 0 or less the effect stays until HideBrokenScreenEffect is called or
			// RebuildWidget runs.
			if (ShowTime > 0)
			{
				Invoke("HideBrokenScreenEffect", ShowTime);
			}
		}
	}
	
	public void HideBrokenScreenEffect()
	{
		if (BrokenScreenEffect)
		{
			BrokenScreenEffect.SetActiveRecursively(false);
		}
	}
	
	/* 初始化圈数提示 */
	private void InitRoundTips()
	{
		if (RoundTips)
		{
			RoundTips.SetActiveRecursively(false);
			
			CurRoundNum.text = "1";
			TotalRoundNum.spriteName = "IG_font1Two";
		}
	}
	
	// 显示圈数提示
	public void ShowRoundTips(int CurRound)
	{
		Logger.DebugLog("ShowRoundTips CurRound="+CurRound);
		if (RoundTips)
		{
			RoundTips.SetActiveRecursively(true);
			CurRoundNum.text = CurRound.ToString();
			Invoke("HideRoundTips", 5);
		}
	}

	// 隐藏圈数提示
	private void HideRoundTips()
	{
		if (RoundTips)
		{
			RoundTips.SetActiveRecursively(false);
		}
	}
	
	// 根据PlayerPrefs 中的Value 设置ECurFollowCameraType
	private void InitCamera()
	{
		int iType = PlayerPrefs.GetInt("DriftModeCameraType", 0);
		// Only saved values 0 to 2 are used; anything else falls back to A.
		if ((iType >= 0) && (iType < 3))
		{
			ECurFollowCameraType = (NssFollowVehicleType)iType;
		}
		else
		{
			ECurFollowCameraType = NssFollowVehicleType.A;
		}
		
		mCameraMgr.ChangeFollowCameraType(ECurFollowCameraType);
		
		if (UICamerType)
		{
			// The icon sprite name is built from the enum name of the camera type.
			UICamerType.spriteName = "IG_IconCamera" + ECurFollowCameraType.ToString();
		}
		Logger.DebugLog("InitCamera_"+ECurFollowCameraType.ToString());
	}
	
	private void OnChangeCamera()
	{
		// Steps to the next camera type and wraps to A at TypeEnd, then saves the choice so
		// InitCamera restores it next time.
		ECurFollowCameraType = (NssFollowVehicleType)((int)ECurFollowCameraType + 1);
		if (ECurFollowCameraType == NssFollowVehicleType.TypeEnd)
		{
			ECurFollowCameraType = NssFollowVehicleType.A;
		}
		
		mCameraMgr.ChangeFollowCameraType(ECurFollowCameraType);
		
		if (UICamerType)
		{
			UICamerType.spriteName = "IG_IconCamera" + ECurFollowCameraType.ToString();
		}
		
		PlayerPrefs.SetInt("DriftModeCameraType", (int)ECurFollowCameraType);
		
	}
	
	private void Debug_UnloadUnusedAssets()
	{
		Resources.UnloadUnusedAssets();
		NGUIDebug.Log("UnloadUnusedAssets");
	}

}
