/*
 * Builds scripted tutorial steps from two kinds of parts: EventAtom subclasses, whose OnEventAct
 * performs one scene action, and DetState subclasses, whose CheckState tests one game condition
 * and which take up to three atoms in their constructor. Event atoms reset button tints, show or
 * hide tip widgets, spawn pointer sprites, apply vehicle buffers, pause the game, report tutorial
 * events or toggle in-game HUD items. The tip atoms share static widgets on MenuToturialStart, and
 * ShowHand keeps its spawned sprites in static fields, so a show atom must run before its matching
 * hide atom. MsgReceiver fires on a matching message instead of polling. The file ends with
 * MonoBehaviours for in-race button input, drag-and-pinch viewing of a vehicle, and weekly crown
 * screens.
 */
using System;
using UnityEngine;
namespace LinkDetStates
{
    /// <summary>
    /// Sets the TweenColor's from and to colours on both steering buttons to opaque white, so any
    /// running tween moves between identical colours and shows no tint; the component stays
    /// attached.
    /// </summary>
    public class CancelDouBtnHighlight<T> :EventAtom<T>
    {
        public CancelDouBtnHighlight()
        {

        }
        public override void OnEventAct(T main)
        { 
            // Both buttons are found by scene object name; a button without a TweenColor is
            // skipped by the null checks below.
            GameObject leftBtnObj = GameObject.Find("LeftButton");
            GameObject rightBtnObj = GameObject.Find("RightButton");
            TweenColor com;
            if(leftBtnObj.GetComponent<TweenColor>()!=null)
            {
                com = leftBtnObj.GetComponent<TweenColor>();
                com.from = new Color(1, 1, 1, 1);
                com.to = new Color(1, 1, 1, 1);
            }
            if (rightBtnObj.GetComponent<TweenColor>() != null)
            {
                com = rightBtnObj.GetComponent<TweenColor>();
                com.from = new Color(1, 1, 1, 1);
                com.to = new Color(1, 1, 1, 1);
            } 
        }
    }

     

    /// <summary>
    /// Applies the same white-to-white reset as CancelDouBtnHighlight, to the right button only.
    /// </summary>
    public class CancelRightBtnHighlight<T> : EventAtom<T>
    {
        public CancelRightBtnHighlight()
        {

        }
        public override void OnEventAct(T main)
        {
            GameObject rightBtnObj = GameObject.Find("RightButton");
            TweenColor com;
            if (rightBtnObj.GetComponent<TweenColor>() != null)
            {
                com = rightBtnObj.GetComponent<TweenColor>();
                com.from = new Color(1, 1, 1, 1);
                com.to = new Color(1, 1, 1, 1);
            } 
        }
    }
    /// <summary>
    /// Applies the same white-to-white reset to the jump button only.
    /// </summary>
    public class CancelJumpBtnHighlight<T> : EventAtom<T>
    {
        public CancelJumpBtnHighlight()
        {

        }
        public override void OnEventAct(T main)
        {
            GameObject jumpBtnObj = GameObject.Find("JumpButton");
            TweenColor com;
            if (jumpBtnObj.GetComponent<TweenColor>() != null)
            {
                com = jumpBtnObj.GetComponent<TweenColor>();
                com.from = new Color(1, 1, 1, 1);
                com.to = new Color(1, 1, 1, 1);
            } 
        }
    }


	/// <summary>
	/// Removes the highlight instead of neutralising it: each TweenColor is reset, disabled and
	/// then destroyed, so a later highlight has to add a new component.
	/// </summary>
	public class cancelbtnHighlight<T> : EventAtom<T>
	{
		public cancelbtnHighlight()
		{
		}
		
		
		public override void OnEventAct(T main)
		{
			GameObject rightBtn = GameObject.Find("RightButton");
			GameObject leftBtn = GameObject.Find("LeftButton");
			TweenColor com;
			if (rightBtn.GetComponent<TweenColor>() != null)
			{
				com = rightBtn.GetComponent<TweenColor>();
				com.from = new Color(1, 1, 1, 1);
				com.Reset();
				// Unity delays Object.Destroy until the end of the current frame, so disabling
				// first keeps the tween from updating during the rest of this frame.
				com.enabled = false;
				UnityEngine.Object.Destroy(com);
			}
			if (leftBtn.GetComponent<TweenColor>() != null)
			{
				com = leftBtn.GetComponent<TweenColor>();
				com.from = new Color(1, 1, 1, 1);
				com.Reset();
				com.enabled = false;
				UnityEngine.Object.Destroy(com);
			}
		}
		
		
	}
	//显示提示对话
	public class ShowTip1<T> : EventAtom<T>
	{
		/// <summary>
		/// Picks the localization key: 0 gives talk_3, 1 gives talk_4, and any other value,
		/// negatives included, gives talk_5.
		/// </summary>
		int index;
        public ShowTip1(int i)
		{
			this.index=i;
		}
		
		
		/// <summary>
		/// Reparents the shared tutorial dialog under the TopRight anchor, places and scales it
		/// there, fills the right speaker's name and text, activates it with its left speaker part
		/// off, and hides BlackBG and discountBtn when they exist.
		/// </summary>
		public override void OnEventAct(T main) 
		{ 
			GameObject dialogTip = MenuToturialStart.dialogTip;
			GameObject anchor = GameObject.Find("TopRight");
			
			// Assigning parent keeps the world position, so the local position and scale have to
			// be set after reparenting to land relative to the anchor.
			dialogTip.transform.parent = anchor.transform;
			dialogTip.transform.localPosition = new Vector3(-334f,-147.5f,0f);
			dialogTip.transform.localScale = new Vector3 (0.8f,0.8f,1f);
			
			MenuTalks com = dialogTip.GetComponent<MenuTalks>();
			
			com.m_RightName.text = Localization.instance.Get("Kim");
			switch(index)
			{
			case 0:
				com.m_RightContent.text = Localization.instance.Get("talk_3");
				break;
			case 1:
				com.m_RightContent.text = Localization.instance.Get("talk_4");
				break;
			default:
				com.m_RightContent.text = Localization.instance.Get("talk_5");
				break;
			}
           
			// SetActiveRecursively(true) also turns on every child, m_Left included, so m_Left
			// must be switched off after this call, not before.
			dialogTip.SetActiveRecursively(true);
			com.m_Left.SetActiveRecursively(false);
            //黑背景与折扣消失
            GameObject bg = GameObject.Find("BlackBG");
            if (bg != null)
                bg.SetActiveRecursively(false);
            GameObject disbtn = GameObject.Find("discountBtn");
            if (disbtn != null)
                disbtn.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Moves the dialog to z -1000 and deactivates it; it stays under whatever anchor ShowTip1 gave
	/// it.
	/// </summary>
	public class HideTip1<T> : EventAtom<T>
	{
		
		public HideTip1()
		{		}
		
		
		public override void OnEventAct(T main) 
		{ 
			GameObject dialogTip = MenuToturialStart.dialogTip;
            
            dialogTip.transform.localPosition = new Vector3(-750f,-91f,-1000f);
                
			dialogTip.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Uses ShowTip1's index-to-key mapping but writes into the overtakeLB label over the tipsBG
	/// background, both reparented under BossAppear.
	/// </summary>
	public class ShowTip2<T> : EventAtom<T>
	{
		int index;
		public ShowTip2(int i)
		{
			this.index=i;
		}
		
		
		public override void OnEventAct(T main) 
		{ 
			GameObject tipsBG = MenuToturialStart.tipsBG;
			GameObject overtakeLB = MenuToturialStart.overtakeLB;
			GameObject anchor = GameObject.Find("BossAppear");
			
			tipsBG.transform.parent = anchor.transform;
			tipsBG.transform.localPosition = new Vector3(-750f,-91f,0f);
			tipsBG.transform.localScale = new Vector3(630f,72f,1f);
			overtakeLB.transform.parent = anchor.transform;
			overtakeLB.transform.localPosition = new Vector3(-750f,-86f,-1f);
			overtakeLB.transform.localScale = new Vector3(32f,32f,1f);
			switch(index)
			{
			case 0:
				overtakeLB.GetComponent<UILabel>().text = Localization.instance.Get("talk_3");
				break;
			case 1:
				overtakeLB.GetComponent<UILabel>().text = Localization.instance.Get("talk_4");
				break;
			default:
				overtakeLB.GetComponent<UILabel>().text = Localization.instance.Get("talk_5");
				break;
				
			}
			


			// Both widgets are activated only after their placement and text are set.
			tipsBG.SetActiveRecursively(true);
			overtakeLB.SetActiveRecursively(true);
		}
		
		
	}
	/// <summary>
	/// Pushes both widgets to z -1000 and deactivates them; their parent is left unchanged.
	/// </summary>
	public class HideTip2<T> : EventAtom<T>
	{
		
		public HideTip2()
		{		}
		
		
		public override void OnEventAct(T main) 
		{ 
			GameObject tipsBG = MenuToturialStart.tipsBG;
			GameObject overtakeLB = MenuToturialStart.overtakeLB;
			
			tipsBG.transform.localPosition = new Vector3(-750f,-91f,-1000f);
			overtakeLB.transform.localPosition = new Vector3(630f,72f,-1000f);
            
			tipsBG.SetActiveRecursively(false); 
			overtakeLB.SetActiveRecursively(false);
		}
	}
	
	//连续显示超过字样
	public class ShowTip3<T> : EventAtom<T>
	{
		
		/// <summary>
		/// Lays out tipsBG and conOvertakesLB like ShowTip2, but sets no text, so the label shows
		/// whatever it already holds.
		/// </summary>
		public ShowTip3()
		{	}
		
		
		public override void OnEventAct(T main) 
		{
			GameObject tipsBG = MenuToturialStart.tipsBG;
			GameObject conOvertakesLB = MenuToturialStart.conOvertakesLB;
			GameObject anchor = GameObject.Find("BossAppear");
			
			tipsBG.transform.parent = anchor.transform;
			tipsBG.transform.localPosition = new Vector3(-750f,-91f,0f);
			tipsBG.transform.localScale = new Vector3(630f,72f,1f);
			conOvertakesLB.transform.parent = anchor.transform;
			conOvertakesLB.transform.localPosition = new Vector3(-750f,-86f,0f);
			conOvertakesLB.transform.localScale = new Vector3(32f,32f,1f);
			
			
			
			tipsBG.SetActiveRecursively(true);
			conOvertakesLB.SetActiveRecursively(true);
			
		}
	}
	public class HideTip3<T> : EventAtom<T>
	{
		
		/// <summary>
		/// Counterpart of ShowTip3, hiding the background and the conOvertakesLB label the same way
		/// HideTip2 does.
		/// </summary>
		public HideTip3()
		{}
		
		
		public override void OnEventAct(T main) 
		{
			GameObject tipsBG = MenuToturialStart.tipsBG;
			GameObject conOvertakesLB = MenuToturialStart.conOvertakesLB;
			
			tipsBG.transform.localPosition = new Vector3(-750f,-91f,-1000f);
			conOvertakesLB.transform.localPosition = new Vector3(630f,72f,-1000f);
			
			tipsBG.SetActiveRecursively(false); 
			conOvertakesLB.SetActiveRecursively(false);
		}
	}
	//开始新的比赛
	public class beginnewracepanel<T> : EventAtom<T>
	{
		public beginnewracepanel()
		{
		}
		
		
		public override void OnEventAct(T main)
		{
			// Hands the end of the tutorial to MenuToturialStart's OnToturEnd.
			MenuComponent<MenuToturialStart>.Instance.OnToturEnd();
		}
	}
	public class removeGasBar<T> : EventAtom<T>
	{
		
		public removeGasBar()
		{}
		
		
		public override void OnEventAct(T main)
		{
			GameObject AnchorBottomObj = GameObject.Find("AnchorBottom");
			// Deactivates the whole AnchorBottom object and every child under it, not only a gas
			// bar.
			AnchorBottomObj.SetActiveRecursively(false);
		}
	}
	public class speedUpWind<T> : EventAtom<T>
	{
		ssBufferMgr _bufferMgr;
		public speedUpWind()
		{		}
		
		
		public override void OnEventAct(T main) 
		{
			// The buffer manager singleton is fetched on first use and cached in this atom.
			if(_bufferMgr == null)
				_bufferMgr = ssBufferMgr.Instance;
			// Each firing activates the wind-acceleration buffer on the player vehicle at its
			// current position.
			_bufferMgr.ActiveBuffer(EBufferType.EBT_WINDACCEL, ssPlayerVehicle.Instance, ssPlayerVehicle.Instance.Position, true);
		} 
	}
    public class speedUp<T> : EventAtom<T>
    {
        ssBufferMgr _bufferMgr;
        public speedUp()
        { }


        public override void OnEventAct(T main)
        {
            if (_bufferMgr == null)
                _bufferMgr = ssBufferMgr.Instance;
            // Same as speedUpWind, but activates the turbo buffer.
            _bufferMgr.ActiveBuffer(EBufferType.EBT_TURBO, ssPlayerVehicle.Instance, ssPlayerVehicle.Instance.Position, true);
        }
    }
	//控制终点处panel和显示下一场比赛按钮
	public class beginnewrace<T> : EventAtom<T>
	{
		
		public beginnewrace()
		{	}
		
		
		public override void OnEventAct(T main) 
		{
			Debug.LogWarning("bg a new race");
				// Hands control to MenuToturialStart's OnLastPanelClick after logging a warning.
				MenuComponent<MenuToturialStart>.Instance.OnLastPanelClick();
		}
	}
	public class Pause<T>: EventAtom<T>
	{
		/// <summary>
		/// Default only; the constructor always overwrites it.
		/// </summary>
		bool m_bPause = true;
		
		public Pause(bool bPause)
		{	m_bPause = bPause;}
		
		public override void OnEventAct(T main) 
		{
			Pause<T>.PauseGame(m_bPause);
		}
		
		/// <summary>
		/// Pausing is done through ssGameWorld.IsGameOver: true pauses, false resumes; being
		/// static, other code can set the same flag without an atom.
		/// </summary>
		public static void PauseGame(bool bPuase)
		{
			ssGameWorld.IsGameOver = bPuase; 
			ssLogger.Log("Tutor Pause Game => " + bPuase.ToString());
		}
	}	
    /// <summary>
    /// Bound to MenuToturialStart rather than generic; asks the TutorPanelProc singleton to show
    /// panel m_iPanelIndex. DlgOver below is met once that singleton reports no current dialog.
    /// </summary>
    public class ShowDlg : EventAtom<MenuToturialStart>
	{
		int m_iPanelIndex = -1;
		
		public ShowDlg(int iPanelIndex)
		{	m_iPanelIndex = iPanelIndex;}
		
		
		public override void OnEventAct(MenuToturialStart tutorMain) 
		{
			SimpMonoSingleton<TutorPanelProc>.Instance.OnPanelShow(m_iPanelIndex);
		}
	}
	 
	/// <summary>
	/// Loads the Sprite_Help_Hand and Sprite_guangquan prefabs from Resources, instantiates one of
	/// each under OilFreeBtn and pulses the second with a TweenScale; no reference is kept, so
	/// ShowHand's hide branch does not reach them.
	/// </summary>
	public class showHandTap1<T> : EventAtom<T>
	{ 
		public showHandTap1()
		{}
		
		
		public override void OnEventAct(T main)
		{
			GameObject oilFreeBtnObj = GameObject.Find("OilFreeBtn");
			
			GameObject pb1_gameObj = Resources.Load("UI/Normal/Tutorial/Sprite_Help_Hand") as GameObject; 
			GameObject pb2_gameObj = Resources.Load("UI/Normal/Tutorial/Sprite_guangquan") as GameObject;
			
			GameObject ob1_gameObj = UnityEngine.Object.Instantiate(pb1_gameObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			GameObject ob2_gameObj = UnityEngine.Object.Instantiate(pb2_gameObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			
			// Instantiation is at the origin and reparenting keeps world position, so the local
			// positions assigned next are what place the sprites on the button.
			ob1_gameObj.transform.parent = oilFreeBtnObj.transform;
			ob2_gameObj.transform.parent = oilFreeBtnObj.transform;
			
			ob1_gameObj.transform.localPosition = new Vector3(32.5f, -43.7f, -1f);
			ob1_gameObj.transform.localScale = new Vector3(80, 100, 1);
			
			ob2_gameObj.transform.localPosition = new Vector3(13f, 1.7f, -1f);
			ob2_gameObj.transform.localScale = new Vector3(150, 150, 1);
			
			// PingPong plays the tween forward and back repeatedly, here between scales 160 and
			// 120, 0.4 seconds per direction.
			TweenScale tw_scale = ob2_gameObj.AddComponent<TweenScale>();
			tw_scale.style = UITweener.Style.PingPong;
			tw_scale.from = new Vector3(160, 160, 160);
			tw_scale.to = new Vector3(120, 120, 120);
			tw_scale.duration = 0.4f;
		}
	}
	
	public class delayCombo : EventAtom<MenuToturialStart>
	{
		private bool isShow;
		public delayCombo(bool dy)
		{
			this.isShow = dy;
		}
		
		/// <summary>
		/// Both helpers set the static ssGame.TutoChaDisplay and ignore their argument.
		/// </summary>
		public static void showCombo(MenuToturialStart tutorMain)
		{
			ssGame.TutoChaDisplay = true;
		}
		public static void hideCombo(MenuToturialStart tutorMain)
		{
			ssGame.TutoChaDisplay = false;
		}
		
		public override void OnEventAct(MenuToturialStart tutorMain)
		{
			if (isShow)
				showCombo(tutorMain);
			else
				hideCombo(tutorMain);
		}
	}
	
	public class ShowHand<T> : EventAtom<T>
	{
		private bool isShow;
		public ShowHand(bool _isShow)
		{
			isShow = _isShow;
		}
		
		/// <summary>
		/// Static fields exist once per closed generic type, so a hiding ShowHand&lt;T&gt; only
		/// finds sprites stored by a showing ShowHand with the same T. A second show replaces the
		/// stored pair, and a later hide deactivates only the newest pair.
		/// </summary>
		private static GameObject hand = null;
        private static GameObject guangquan = null;

		/// <summary>
		/// With isShow true, spawns the two tutorial sprites under ViewInGame(Clone) at the Jump
		/// object's world position and stores them; with false, deactivates whatever is stored.
		/// </summary>
		public override void OnEventAct(T main)
		{
			if (isShow)
			{
				GameObject viewInGameObj = GameObject.Find( "ViewInGame(Clone)" );
				GameObject heliumButtonObj = GameObject.Find("Jump");
				GameObject pb1_gameObj = Resources.Load("UI/Normal/Tutorial/Sprite_Help_Hand") as GameObject; 
				GameObject pb2_gameObj = Resources.Load("UI/Normal/Tutorial/Sprite_guangquan") as GameObject;
				GameObject ob1_gameObj = UnityEngine.Object.Instantiate(pb1_gameObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				GameObject ob2_gameObj = UnityEngine.Object.Instantiate(pb2_gameObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
				ob1_gameObj.transform.parent = viewInGameObj.transform;
				ob2_gameObj.transform.parent = viewInGameObj.transform;
				// World position is used because the sprites hang under a different parent than
				// the Jump object. The hand sits 0.05 units left of the button and one unit lower
				// in z.
				ob1_gameObj.transform.position =new Vector3(heliumButtonObj.transform.position.x - 0.05f, heliumButtonObj.transform.position.y, heliumButtonObj.transform.position.z - 1f);
				ob1_gameObj.transform.localScale = new Vector3(80, 100, 1);
				UISprite com1 = ob1_gameObj.GetComponent<UISprite>();
				// Depth 5 on the hand and 1 on the Sprite_guangquan sprite makes the hand draw
				// above it.
				com1.depth = 5;
				ob2_gameObj.transform.position = heliumButtonObj.transform.position;
				ob2_gameObj.transform.localScale = new Vector3(150, 150, 1);
				com1 = ob2_gameObj.GetComponent<UISprite>();
				com1.depth = 1;
				TweenScale tw_scale = ob2_gameObj.AddComponent<TweenScale>();
				tw_scale.style = UITweener.Style.PingPong;
				tw_scale.from = new Vector3(180, 180, 180);
				tw_scale.to = new Vector3(140, 140, 140);
				tw_scale.duration = 0.4f;
				ShowHand<T>.hand = ob1_gameObj;
                ShowHand<T>.guangquan = ob2_gameObj;
			}
			else
			{
                // Hiding deactivates, not destroys. Before any show both fields are null, so the
                // hide does nothing.
                if (ShowHand<T>.hand != null)
                {
                    ShowHand<T>.hand.SetActive(false);
                }
                if (ShowHand<T>.guangquan != null)
                {
                    ShowHand<T>.guangquan.SetActive(false);
                }
			}
		}
	}
	
	

	
	//点击刹车
	public class showHandTap2<T> : EventAtom<T>
	{
		
		public showHandTap2()
		{		}
		
		
		/// <summary>
		/// Same spawning as showHandTap1, under the BreadBig object with its own offsets; no
		/// reference is kept.
		/// </summary>
		public override void OnEventAct(T main) 
		{
			
			GameObject breadObj = GameObject.Find("BreadBig");
			GameObject pb1_gameObj = Resources.Load("UI/Normal/Tutorial/Sprite_Help_Hand") as GameObject; 
			GameObject pb2_gameObj = Resources.Load("UI/Normal/Tutorial/Sprite_guangquan") as GameObject;
			
			
			GameObject ob1_gameObj = UnityEngine.Object.Instantiate(pb1_gameObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			GameObject ob2_gameObj = UnityEngine.Object.Instantiate(pb2_gameObj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			ob1_gameObj.transform.parent = breadObj.transform;
			ob2_gameObj.transform.parent = breadObj.transform;
			
			ob1_gameObj.transform.localPosition = new Vector3(51.3f, -46.7f, -1f);
			ob1_gameObj.transform.localScale = new Vector3(80, 100, 1);
			
			ob2_gameObj.transform.localPosition = new Vector3(34f, -4f, -1f);
			ob2_gameObj.transform.localScale = new Vector3(150, 150, 1);
			
			TweenScale tw_scale = ob2_gameObj.AddComponent<TweenScale>();
			tw_scale.style = UITweener.Style.PingPong;
			tw_scale.from = new Vector3(160, 160, 160);
			tw_scale.to = new Vector3(120, 120, 120);
			tw_scale.duration = 0.4f;
		}
		
		
	}
	
	

	
	//每个教学点之前传送相应的state
	public class mta_update<T> : EventAtom<T>
	{
		int target;
		public mta_update(int i)
		{
			target=i;
		}
		
		
		public override void OnEventAct(T main)
		{
			// Reports only when ssGame.ms_iTutorialFrom is 1; otherwise the atom does nothing.
			if (ssGame.ms_iTutorialFrom != 1)
				return;

            // Targets 0 to 4 map to one report each, e.g. mta_update(3) reports
            // tutorial_hijack_truck; any other target reports nothing.
            switch (target)
            {
                case 0:
                    TransScr.ReportEvent("tutorial_begin", true);
                    break;
                case 1:
                    TransScr.ReportEvent("tutorial_collect_coin", true);
                    break;
                case 2:
                    TransScr.ReportEvent("tutorial_close_call", true);
                    break;
                case 3:
                    TransScr.ReportEvent("tutorial_hijack_truck", true);
                    break;
                case 4: 
                    TransScr.ReportEvent("tutorial_complete", true);
                    break;
            }
		}
	}
	
	//播放音乐
	public class playBGM<T> : EventAtom<T>
	{
		public playBGM()
		{
		}
		
		
		public override void OnEventAct(T main)
		{
			// Starts the tutorial background music.
			ssAudioManager.PlayBGM(BGStatus.BGS_GAME_Tutor,true);
		}
	}
	public class MenuInGameShower<T> : EventAtom<T>
	{
        public enum EShowItems
        {
            ESI_MileGold = 1,
            ESI_GasBar = 2,
            ESI_PauseBtn = 4,

        }
        /// <summary>The items a menu hides while it is shown over the race: the combo tutorial hides the pause button.</summary>
        public enum EMenuInGameType
        {
            EMIGT_TutorialCombo = (int)EShowItems.ESI_PauseBtn,
        }
		bool m_bShow;
		/// <summary>
		/// Bitmask of EShowItems values; e.g. 5 selects the mile-gold display and the pause button.
		/// </summary>
		int m_iShowItemsFlag;
		
		public MenuInGameShower(bool bShow,int iShowItemsFlag)
		{
			m_bShow = bShow;
			m_iShowItemsFlag = iShowItemsFlag;
		}
		
		
		/// <summary>
		/// True only when every bit of iBit is set in the flag. For flag 6: bit 2 gives 6 &amp; 2 =
		/// 2, true; bit 1 gives 0, false.
		/// </summary>
		private static bool IsBitSet(int iShowItemsFlag, int iBit)
		{
			if ((iShowItemsFlag & iBit) == iBit)
				return true;
			
			return false;
		}
		
		
		/// <summary>
		/// Does nothing while no MenuInGame instance exists. The literals 1, 2 and 4 match
		/// ESI_MileGold, ESI_GasBar and ESI_PauseBtn.
		/// </summary>
		public static void ProcShow(int iShowItemsFlag, bool bShow)
		{
			if(MenuComponent<MenuInGame>.HasInstance)
			{
				MenuInGame menuInGame = MenuComponent<MenuInGame>.Instance;
				if (MenuInGameShower<T>.IsBitSet(iShowItemsFlag, 1))
				{
					menuInGame.SetMileGoldShowNoEff(bShow);
				}
				if (MenuInGameShower<T>.IsBitSet(iShowItemsFlag, 2))
				{
					menuInGame.SetGasBarShow(bShow);
					// Hiding the gas bar also hides its tips; showing it does not bring the tips
					// back.
					if (!bShow)
						menuInGame.HideGasBarTips();
				}
				if (MenuInGameShower<T>.IsBitSet(iShowItemsFlag, 4))
				{
					menuInGame.SetPauseBtnShow(bShow);
				}
				// In WorldPVP mode the pause button ends hidden whatever the flag or bShow, even
				// after it was shown just above.
				if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
                {
                    menuInGame.SetPauseBtnShow(false);
                }
			}
		}
		
		
		public override void OnEventAct(T main)
		{
			MenuInGameShower<T>.ProcShow(m_iShowItemsFlag, m_bShow);
		}
		
		
	}

	public class GasDet<T> : DetState<T>
	{
		public GasDet(EventAtom<T> event0 = null, EventAtom<T> event1 = null, EventAtom<T> event2 = null)
			: base(event0, event1, event2, true)
		{
		}
		
		
		/// <summary>
		/// Met once the player's gas has reached zero or below.
		/// </summary>
		public override bool CheckState(T main)
		{
			if (ssPlayerVehicle.Instance.Gas <= 0f)
				return true;
			
			return false;
		}
	}
	
	public class BtnProcEndDet : DetState<MenuToturialStart>
	{
		public BtnProcEndDet(EventAtom<MenuToturialStart> event0 = null, EventAtom<MenuToturialStart> event1 = null, EventAtom<MenuToturialStart> event2 = null)
			: base(event0, event1, event2, true)
		{
		}
		
		
		/// <summary>
		/// Met whenever MenuToturialStart is not in the middle of processing a notify button.
		/// </summary>
		public override bool CheckState(MenuToturialStart tutorMain)
		{
			if (!tutorMain.IsNotifyBtnProcing())
				return true;
			
			return false;
		}
	}
	
	public class CarDist : DetState<MenuToturialStart>
	{
		int m_iCarIndex = -1;
		float m_fDist = -1f;
		
		public CarDist(int iCarIndex, float fDist, EventAtom<MenuToturialStart> event0 = null, EventAtom<MenuToturialStart> event1 = null, EventAtom<MenuToturialStart> event2 = null)
			: base(event0, event1, event2, true)
		{
			m_iCarIndex = iCarIndex;
			m_fDist = fDist;
		}
		
		
		public override bool CheckState(MenuToturialStart tutorMain)
		{
			// The gap is the NPC's z minus the player's, so it turns negative once the player
			// passes the car and the state stays met. E.g. NPC at 120, player at 100, threshold
			// 25: gap 20 meets it.
			GameObject npcCar = tutorMain.GetNpcCar(m_iCarIndex);
			// A missing car leaves this large gap, so the state is met only with a threshold at
			// least as large.
			float dist = 999999f;
			if (npcCar != null)
				dist = npcCar.GetComponent<ssNPCVehicle>().Position.z - ssPlayerVehicle.Instance.Position.z;
			
			if (dist <= m_fDist)
				return true;
			
			return false;
		}
	}
	
	public class DlgOver : DetState<MenuToturialStart>
	{
		public DlgOver(EventAtom<MenuToturialStart> event0 = null, EventAtom<MenuToturialStart> event1 = null, EventAtom<MenuToturialStart> event2 = null)
			: base(event0, event1, event2, true)
		{
		}
		
		
		public override bool CheckState(MenuToturialStart tutorMain)
		{
			if (SimpMonoSingleton<TutorPanelProc>.Instance.GetCurDlgIndex() < 0)
				return true;
			
			return false;
		}
	}
	
	public class ByeondLastCarandDelayDistance : DetState<MenuToturialStart>
	{
		float m_fDelay = -1f;
		
		public ByeondLastCarandDelayDistance(float fDistance, EventAtom<MenuToturialStart> event0 = null, EventAtom<MenuToturialStart> event1 = null, EventAtom<MenuToturialStart> event2 = null)
			: base(event0, event1, event2, true)
		{
			// Despite the field's name, this is a distance in z added past the last NPC car.
			m_fDelay = fDistance;
		}
		
		
		public override bool CheckState(MenuToturialStart tutorMain)
		{
			ssTrackManager trackMgr = ssTrackManager.Instance;
			ssPlayerVehicle player = ssPlayerVehicle.Instance;
			// E.g. last car at z 500 and m_fDelay 30: met once the player reaches z 530.
			if (player.Position.z >= tutorMain.GetLastNpcCarZ() + m_fDelay)
				return true;
			
			return false;
		}
	}
	
	public class DelayDistance<T> : DetState<T>
	{
		float m_fDistance = -1f;
		
		public DelayDistance(float fDistance, EventAtom<T> event0 = null, EventAtom<T> event1 = null, EventAtom<T> event2 = null)
			: base(event0, event1, event2, true)
		{
			m_fDistance = fDistance;
		}
		
		
		public override bool CheckState(T main)
		{
			ssTrackManager trackMgr = ssTrackManager.Instance;
			ssPlayerVehicle player = ssPlayerVehicle.Instance;
			// Compares against an absolute z, not a distance from where this state began.
			if (player.Position.z >= m_fDistance)
				return true;
			
			return false;
		}
	}
	
	public class DelayTime<T> : DetState<T>
	{
		float m_fStartTime = -1f;
		float m_fDelay = -1f;
		
		public DelayTime(float fDelay, EventAtom<T> event0 = null, EventAtom<T> event1 = null, EventAtom<T> event2 = null)
			: base(event0, event1, event2, true)
		{
			m_fDelay = fDelay;
		}
		
		
		public override bool CheckState(T main)
		{
			float curTime = Time.time;
			// The clock starts at the first CheckState call, not at construction, and is never
			// reset here.
			if (m_fStartTime < 0f)
				m_fStartTime = curTime;
			
			// Strict comparison: with delay 2 and the first poll at time 10, the state is met only
			// on a poll after time 12.
			if (curTime - m_fStartTime > m_fDelay)
				return true;
			
			return false;
		}
	}
	
	public class TrackDet<T> : DetState<T>
	{
		int m_iTrackIndex = -1;
		
		public TrackDet(int iTrackIndex, EventAtom<T> event0 = null, EventAtom<T> event1 = null, EventAtom<T> event2 = null)
			: base(event0, event1, event2, true)
		{
			m_iTrackIndex = iTrackIndex;
		}
		
		
		public override bool CheckState(T main)
		{
			int curIndex = 0;
			ssTrackManager trackMgr = ssTrackManager.Instance;
			ssPlayerVehicle player = ssPlayerVehicle.Instance;
			// With no track manager or player, curIndex stays 0, so a target index of 0 counts as
			// met.
			if (trackMgr != null && player != null)
			{
				// The player's tile is looked up by z, and its ssTrackTilePool index is what is
				// compared with m_iTrackIndex.
				GameObject tile = trackMgr.GetTileByZ(player.Position.z);
				ssTrackTilePool tilePool = tile.GetComponent<ssTrackTilePool>();
				curIndex = tilePool.Index;
			}
			
			if (curIndex == m_iTrackIndex)
				return true;
			
			return false;
		}
	}
	
	public class MsgReceiver<T> : DetState<T>
	{
		DetState<T>.EMsgType m_eMyMsgType = DetState<T>.EMsgType.ET_None;
		
		public MsgReceiver(DetState<T>.EMsgType eMyMsgType, EventAtom<T> event0 = null, EventAtom<T> event1 = null, EventAtom<T> event2 = null)
			: base(event0, event1, event2, true)
		{
			// Turns off polling and turns on message receiving in the base class, so this state
			// reacts only through OnRecerverMsg.
			m_bNeedCheck = false;
			m_bNeedReceive = true;
			m_eMyMsgType = eMyMsgType;
		}
		
		
		public override void OnRecerverMsg(T main, DetState<T>.EMsgType eMsgType)
		{
			// Fires once: the first message of the matching type runs all event atoms and sets
			// m_bStateActed. A receiver built with ET_None never fires.
			if (m_eMyMsgType != DetState<T>.EMsgType.ET_None && m_eMyMsgType == eMsgType && !m_bStateActed)
			{
				ActAllEvetAtoms(main);
				m_bStateActed = true;
			}
		}
	}
}
/** 按钮响应类**/
public class UIMessageInGame : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Stays true, meaning no help is sent, unless helpCheck finds this object's name stored in
    /// PlayerPrefs with value 0.
    /// </summary>
    private bool helpFinished = true;


	private void Start()
	{
        helpCheck();

	}
	
	
	/// <summary>
	/// Routes presses by GameObject name. The jump flag is set only on press, never cleared here,
	/// while the left and right flags follow both press and release. Help and tutorial are notified
	/// on every press and release of any button with this script.
	/// </summary>
	private void OnPress(bool isPressed)
	{
        if (this.name == "JumpButton")
        {
			if (isPressed)
			{
				ssPlayerVehicle.Instance.JumpBtnDown = isPressed; 

                if (AwardLevelMgr.bNeedGuide && AwardLevelMgr.bGuideShow)
                {
                    AwardLevelMgr.CloseNewGuide();
                }

			}
			
        }
        else if (this.name == "LeftButton")
        {
            ssPlayerVehicle.Instance.LeftBtnPressed = isPressed; 
        }
        else if (this.name == "RightButton")
        {
            ssPlayerVehicle.Instance.RightBtnPressed = isPressed;
        }
			
        //是否需要发送释放按钮消息
        if (!helpFinished && ssHelpManager.HelpRootCom != null)
        { 
            // Help gets release messages until HelpNoPause returns true; after that this button
            // stops calling it.
            helpFinished = ssHelpManager.HelpRootCom.HelpNoPause(this.name);
        }
        
		//引导处理
        if(MenuComponent<MenuToturialStart>.HasInstance)
				MenuComponent<MenuToturialStart>.Instance.OnInGamePress(isPressed,this.name);
	}



    /// <summary>
    /// The PlayerPrefs key is the object's own name; a missing key leaves helpFinished true.
    /// </summary>
    private void helpCheck()
    {
        //字符串后面的数字表示 ：0，未使用过，1使用过
        if (PlayerPrefs.HasKey(this.name) )
        {
            if (PlayerPrefs.GetInt(this.name) == 0)
            {
                helpFinished = false;
            }
        }

    }  
}

public class UIMessageSplash : UnityEngine.MonoBehaviour
{
	private void OnClick()
	{
	}
}

//载具旋转
public class WeaponCarAngle : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Closest zoom: m_Dist is clamped to between -1.5 and 0.
	/// </summary>
	private const float m_MinDistance = -1.5f;
	/// <summary>
	/// Tilt in degrees restored when the show tween finishes.
	/// </summary>
	private const float m_OrigRotAngle = 2.0f;
	
	private bool m_InView = false;	
	private Vector3 m_Dir = Vector3.zero;
	private Vector3 m_RoomRotDir = Vector3.zero;
	
	public CarRot m_CarRot;
	
	private float m_Dist = 0;
	private float m_PrevDist = 0;
	private float m_MousePrevFrameY = 0;
	
	private float m_Angle;
	
	private GameObject m_Camera;

	private void Start()
	
	{
		
		m_Camera = Arsenal.m_WeaponShareCamera;
		// Unit vector from the camera toward the world origin. The object is placed at m_Dir *
		// m_Dist, so a negative m_Dist moves it from the origin toward the camera; at -1.5 it is
		// 1.5 units closer.
		m_Dir = (Vector3.zero - m_Camera.transform.position).normalized;
		//改变飞机的朝向
		Vector3 flatRPos = new Vector3 (m_Dir.x, 0, m_Dir.z).normalized;
		// Rotates the flattened view direction 90 degrees about the y axis: cos is about 0 and sin
		// is 1, so (x, 0, z) becomes about (-z, 0, x), e.g. (0, 0, 1) becomes (-1, 0, 0). The
		// result is horizontal and square to the view, so rotating about it tilts the object
		// toward or away from the camera.
		m_RoomRotDir = new Vector3(flatRPos.x * Mathf.Cos(Mathf.PI/2) - flatRPos.z * Mathf.Sin(Mathf.PI/2),
		                            0,
		                            flatRPos.x * Mathf.Sin(Mathf.PI/2) + flatRPos.z * Mathf.Cos(Mathf.PI/2));
	
	}
	
	
	#region
	//Action on view show
	private void InView()
	{ 
		// Resets the zoom value, but the position is applied only on the next pinch or scroll.
		m_Dist = -1f;
		
		m_CarRot.InView();
		EnableCarRot();
	}
	
	/// <summary>
	/// Takes a UITweener so it fits a tween-finished callback; the restored 2-degree angle is
	/// applied on the next drag.
	/// </summary>
	private void InFinish(UITweener tween)
	{
		EnableCarRot();
		m_Angle = m_OrigRotAngle;
	}
	
	private void OutView()
	{
		DisableCarRot();
		
		m_CarRot.OutView();
	}

	public void EnableCarRot()
	{
		m_InView = true;
	}
	
	public void DisableCarRot()
	{
		m_InView = false;
	}	
	
	private void Update()
	{
		if (m_InView)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// Recording the press height makes the first drag delta start at the press point
				// rather than at a stale value.
				m_MousePrevFrameY = Input.mousePosition.y;
			}
			if (Input.GetMouseButton(0) || (Input.touchCount == 1))
			{
				float deltaY;
				// Touch input uses the touch's own frame delta; mouse input derives the delta from
				// the height stored last frame.
				if (Input.touchCount > 0)
					deltaY = Input.GetTouch (0).deltaPosition.y;
				else
				{
					deltaY = Input.mousePosition.y - m_MousePrevFrameY;
					m_MousePrevFrameY = Input.mousePosition.y;
				}
				// Dragging up 10 pixels lowers the angle by 5 degrees, kept between 0 and 40.
				m_Angle -= deltaY * 0.5f;
				m_Angle = Mathf.Clamp (m_Angle, 0.0f, 40.0f);
				Quaternion dirAngle = Quaternion.AngleAxis(m_Angle,m_RoomRotDir);
				this.transform.rotation = dirAngle;
			}

			if (Input.touchCount == 2)
			{
				Touch touch0 = Input.GetTouch(0);
				Touch touch1 = Input.GetTouch(1);
				float delta = (touch0.position - touch1.position).magnitude;
				// Skipped while either finger is just beginning, so a distance left from an
				// earlier gesture is not used. Spreading the fingers lowers m_Dist: from 200 to
				// 260 pixels at deltaTime 0.02 adds -60 * 0.02 = -1.2.
				if(touch0.phase != TouchPhase.Began && touch1.phase != TouchPhase.Began)
					m_Dist += (m_PrevDist - delta) * Time.deltaTime;
				
				m_Dist = Mathf.Clamp(m_Dist,m_MinDistance,0.0f);
				m_PrevDist = delta ;
				this.transform.position = m_Dir * m_Dist;
			}
			else if (Input.GetAxis ("Mouse ScrollWheel") != 0)
			{
				// Scrolling forward gives a positive axis value and moves the object toward the
				// camera, down to -1.5.
				m_Dist -= Input.GetAxis ("Mouse ScrollWheel");
				m_Dist = Mathf.Clamp(m_Dist,m_MinDistance,0.0f);
				this.transform.position = m_Dir * m_Dist;
			}
		}
	}
	#endregion
  
}

/// <summary>
/// Hides the garage vehicle, shows the crown sprite and message for the given rank, then after
/// three seconds removes itself, restores the vehicle and opens the weekly rank view.
/// </summary>
public class WeekCrown : MonoBehaviour
{
	public UISprite crown;
	public UILabel desc;

	public void Init(int lastRank)
	{
		Garage.ShowHideVehicle(false);
		// E.g. rank 2 gives sprite Crown2 and localization key NormalCrownCongratulation2.
		crown.spriteName = "Crown" + lastRank;
		desc.text = Localization.instance.Get(string.Format("NormalCrownCongratulation{0}", lastRank));
		// Invoke finds the method by its name string, so renaming GotoWeekResult stops it from
		// being called without a compile error.
		Invoke("GotoWeekResult",3);
	}
	
	void GotoWeekResult()
	{
		NGUITools.Destroy(gameObject);
		Garage.ShowHideVehicle(true);
		MenuComponent<MenuWeekResult>.Instance.ShowWeekRank();
	}
}

/// <summary>
/// Same flow as WeekCrown, using the CrownDF sprite and DFCrownCongratulation key prefixes and
/// returning to MenuWeekResultDF.
/// </summary>
public class WeekCrownDF : MonoBehaviour
{
	public UISprite crown;
	public UILabel desc;
	
	public void Init(int lastRank)
	{
		Garage.ShowHideVehicle(false);
		crown.spriteName = "CrownDF" + lastRank;
		desc.text = Localization.instance.Get(string.Format("DFCrownCongratulation{0}", lastRank));
		Invoke("GotoWeekResult",3);
	}
	
	void GotoWeekResult()
	{
		NGUITools.Destroy(gameObject);
		Garage.ShowHideVehicle(true);
		MenuComponent<MenuWeekResultDF>.Instance.ShowWeekRank();
	}
}
