/*
 * A generic chain of detection states. StateMgr<T> holds the current DetState<T> and its integer
 * index. On each Update call, the current state tests its condition, fires its EventAtom<T>
 * actions once, and, if it is linked, hands over to the state at index plus one. Subclasses supply
 * states through GetState and updaters through Create; the base versions return null, so a bare
 * StateMgr never changes state or gains updaters. AtomUpdater<T> objects, at most one per EType,
 * are ticked on every Update after the state step. This lets one-shot events such as ManyManyCar
 * switch on per-frame work in ManyManyCarUd. The remaining EventAtom subclasses drive the tutorial
 * buttons, player input and the button highlight tweens.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LinkDetStates
{
	/// <summary>
	/// States are fetched by integer index on demand through GetState rather than kept in a list
	/// here, so the numbering and the state objects belong to the subclass.
	/// </summary>
	public class StateMgr<T>
	{
		/// <summary>
		/// Stays null until SetState or GotoNextState finds a non-null state; while it is null,
		/// Update only ticks the updaters.
		/// </summary>
		private DetState<T> m_curState = null;
		/// <summary>
		/// Index of m_curState. It starts at 0 even before any state is set, so a first
		/// GotoNextState asks GetState for 1.
		/// </summary>
		private int m_iState = 0;
		
	    /// <summary>
	    /// Holds at most one updater per EType, because PushAtomUpdaterRaw skips types that are
	    /// already present.
	    /// </summary>
	    List< AtomUpdater<T> > m_AtomUpdaters = new List< AtomUpdater<T> >();
		
		/// <summary>
		/// Checking and advancing happen in the same call, so a state whose condition passes moves
		/// on at once; the newly entered state is first checked on the next Update. Updaters run
		/// after any transition, on every call, whatever the state.
		/// </summary>
		public void Update(T main)
	    {
	        if (null != m_curState)
	        {
	            if (m_curState.m_bNeedCheck)
	            {
	                m_curState.CheckStateRaw(main);
	            }
	
	            // Acted stays true once set. A state with m_bLinkNextState false therefore stays
	            // current until SetState is called, and a linked state also stays current when
	            // GetState returns null for the next index.
	            if (m_curState.Acted() && m_curState.m_bLinkNextState)
	            {
	                GotoNextState();
	            }
	        }
	
	        // The count is read once, so an updater added while this loop runs is first ticked on
	        // the next Update.
	        int iCount = m_AtomUpdaters.Count;
	        for (int i = 0; i < iCount; ++i)
	        {
	            m_AtomUpdaters[i].Update(main);
	        }
	    }
		
		/// <summary>
		/// Hook for subclasses; the base does nothing, and nothing in this class calls it.
		/// </summary>
		public virtual void InitStates(T main)
	    {
	    }
		
		/// <summary>
		/// Subclasses map an index to a state. A null return means there is no such state, which
		/// SetState and GotoNextState both treat as a reason to stay put.
		/// </summary>
		public virtual DetState<T> GetState(int iState)
	    {
	        return null;
	    }
		
		/// <summary>
		/// A message reaches only the current state, and only if it set m_bNeedReceive; otherwise
		/// the message is dropped.
		/// </summary>
		public void OnMsg(DetState<T>.EMsgType msgType, T main)
	    {
	        if (null != m_curState)
	        {
	            if (m_curState.m_bNeedReceive)
	            {
	                m_curState.OnRecerverMsg(main, msgType);
	            }
	        }
	    }
		
		/// <summary>
		/// An index with no state leaves both m_curState and m_iState unchanged. For example,
		/// SetState(99) with no state 99 keeps the old index.
		/// </summary>
		public void SetState(int iState)
	    {
	        DetState<T> resState = GetState(iState);
	        if (null != resState)
	        {
	            m_curState = resState;
	            m_iState = iState;
	        }
	    }
		
		public int GetCurIState()
	    {
	        return m_iState;
	    }
		
		/// <summary>
		/// Steps exactly one index: from state 3 it asks GetState(4). A gap in the numbering stops
		/// the chain at the last state before the gap.
		/// </summary>
		public void GotoNextState()
	    {
	        int iNextState = m_iState + 1;
	        DetState<T> nextState = GetState(iNextState);
	        if (null != nextState)
	        {
	            m_curState = nextState;
	            m_iState = iNextState;
	        }
	    }
		
		//-----------------
        public virtual AtomUpdater<T> Create(AtomUpdater<T>.EType eType)
        {
        	// The base factory yields no updater, so PushAtomUpdaterRaw adds nothing unless a
        	// subclass overrides Create.
        	return null;
        }
        
		//---- 
	    public AtomUpdater<T> GetAtomUpdater(AtomUpdater<T>.EType eType)
	    {
	        // Linear search that returns the first updater whose m_eType matches, or null if none
	        // does.
	        int iCount = m_AtomUpdaters.Count;
	        for (int i = 0; i < iCount; ++i)
	        {
	            if (m_AtomUpdaters[i].m_eType == eType)
	                return m_AtomUpdaters[i];
	        }
	
	        return null;
	    }
		
		//----
	    public void PushAtomUpdaterRaw(AtomUpdater<T>.EType eType)
	    {
	        // Create is called only when no updater of this type exists yet. Repeated pushes, such
	        // as one per ManyManyCar event, therefore share a single updater, and a null from
	        // Create leaves the list unchanged.
	        AtomUpdater<T> compt = GetAtomUpdater(eType);
	        if (null == compt)
	        {
	            AtomUpdater<T> auAdd = Create(eType);
	            if (null != auAdd)
	            {
	                m_AtomUpdaters.Add(auAdd);
	            }
	        }
	    }
	}
	
	/************************/
	public class DetState<T>
	{
	    /// <summary>
	    /// Opt-in flag for StateMgr.OnMsg. It defaults to false, so a state ignores messages unless
	    /// this is set.
	    /// </summary>
	    public bool	m_bNeedReceive;
	    /// <summary>
	    /// Set once CheckState passes; after that, CheckStateRaw never re-runs the check or the
	    /// events for this object.
	    /// </summary>
	    protected bool	m_bStateActed;      
	    /// <summary>
	    /// When true, StateMgr advances as soon as this state has acted. The constructor argument
	    /// overwrites this initial value.
	    /// </summary>
	    public bool	m_bLinkNextState = true;
	    /// <summary>
	    /// When false, StateMgr.Update skips CheckStateRaw for this state.
	    /// </summary>
	    public bool	m_bNeedCheck = true;
	 
	    /// <summary>
	    /// Actions fired together, in constructor order, the first time CheckStateRaw sees
	    /// CheckState pass.
	    /// </summary>
	    List< EventAtom<T> > m_eventAtoms = new List< EventAtom<T> >();
	
	    //used to define different messages receive
	    public enum EMsgType
	    {
	        ET_None,
	
	        ET_OnCountDown,
	        ET_OnEnergy30,
	        ET_OnEnergy60,
	        ET_OnEnergyFull,
	
	        /// <summary>
	        /// Placed after the last message value.
	        /// </summary>
	        ET_Count,
	    }
	
	    /// <summary>
	    /// Null arguments are skipped, so a state carries zero to three events.
	    /// </summary>
	    public DetState(EventAtom<T> event0 = null,
	                    EventAtom<T> event1 = null,
	                    EventAtom<T> event2 = null,
	                    bool bLinkNextState=true)
	    {
	        if (null != event0)
	        {
	            m_eventAtoms.Add(event0);
	        }
	
	        if (null != event1)
	        {
	            m_eventAtoms.Add(event1);
	        }
	
	        if (null != event2)
	        {
	            m_eventAtoms.Add(event2);
	        }
	
	        m_bLinkNextState = bLinkNextState;
	    }
	
	    public bool Acted()
	    {
	        return m_bStateActed;
	    }
	
	    protected void ActAllEvetAtoms(T main)
	    {
	        int iCount = m_eventAtoms.Count;
	        for (int i = 0; i < iCount; ++i)
	        {
	            m_eventAtoms[i].OnEventAct(main);
	        }
	    }
	    
	    /// <summary>
	    /// CheckState is polled on each call until it returns true. The events then run and the
	    /// flag is set after them, so the events fire at most once per state object.
	    /// </summary>
	    public void CheckStateRaw(T main)
	    {
	        if (!m_bStateActed)
	        {
	            bool bStateCheck = CheckState(main);
	            if (bStateCheck)
	            {
	                ActAllEvetAtoms(main);
	                m_bStateActed = true;
	            }
	        }
	    }
	
	    /// <summary>
	    /// Subclasses override this with the trigger condition. The base never passes, so a plain
	    /// DetState never acts through CheckStateRaw.
	    /// </summary>
	    public virtual bool CheckState(T main)
	    {
	        return false;
	    }
	
	    /// <summary>
	    /// Receives OnMsg messages when m_bNeedReceive is set; the base ignores them.
	    /// </summary>
	    public virtual void OnRecerverMsg(T main, DetState<T>.EMsgType eMsgType)
	    {
	    }
	}
	
	/************************************/
	public class EventAtom<T>
	{
	    public EventAtom()
	    {
	    }
	
	    /// <summary>
	    /// One-shot action that DetState runs when its state's check first passes; the base does
	    /// nothing.
	    /// </summary>
	    public virtual void OnEventAct(T main)
	    {
	    }
	}
	
	/************************************/
	public class AtomUpdater<T>
	{
	    public enum EType
	    {
	        EAT_None = -1,
	
	        EAT_ManyManyCar = 0,
	        /// <summary>
	        /// An alias with the same value as EAT_ManyManyCar, so both names select the same
	        /// updater.
	        /// </summary>
	        EUpdater_MCR = EAT_ManyManyCar,
	
	        
	    }
	
	    /// <summary>
	    /// Key that StateMgr.GetAtomUpdater matches on; it stays EAT_None unless a subclass sets
	    /// it.
	    /// </summary>
	    public EType m_eType = EType.EAT_None;
		
	    public virtual void Update(T main)
	    {
	    }
	
	}
	
	/************************************/
	public class ManyManyCarUd<T> : AtomUpdater<T>
	{
	    /// <summary>
	    /// These three values are passed by reference to UpdateBoostNPC each frame, so they carry
	    /// its progress from one frame to the next.
	    /// </summary>
	    private float lastNPCPos = 0;
	    private float lastTileZ = 0;
	    private Vector3 lastNPCWorldPos;
		
	    public ManyManyCarUd()
	    {
	        // Setting the type is what lets GetAtomUpdater and the ManyManyCar event find this
	        // updater.
	        m_eType = AtomUpdater<T>.EType.EAT_ManyManyCar;
	    }
	
	    /// <summary>
	    /// Off by default, so Update does nothing until a ManyManyCar event turns it on.
	    /// </summary>
	    bool m_bManyCarOn = false;
	
	    ssNPCVehicleManager _npcMgr = null;
	    /// <summary>
	    /// Caches the manager singleton on first access.
	    /// </summary>
	    ssNPCVehicleManager npcMgr
	    {
	        get
	        {
	            if (null == _npcMgr)
	            {
	                _npcMgr = ssNPCVehicleManager.Instance;
	            }
	            return _npcMgr;
	        }
	    }
	
	    public override void Update(T main)
	    {
	        if (m_bManyCarOn)
	        {
	            npcMgr.UpdateBoostNPC(ref lastNPCPos,
	                                    ref lastTileZ,
	                                    ssPlayerVehicle.Instance,
	                                    ref lastNPCWorldPos);
	        }
	    }
	
	    public void SetManyManyCarOn(bool bManyCarOn)
	    {
	        if (bManyCarOn)
	        {
	            // Turning on seeds both tracked positions with the player's current z, so tracking
	            // starts from the player. Turning off leaves the last values in place.
	            lastNPCPos = lastTileZ = ssPlayerVehicle.Instance.Position.z;
	        }
	
	        m_bManyCarOn = bManyCarOn;
	    }
	}
	
	/***************************/
	public class Enablebtn<T> : EventAtom<T>
	{
	    public Enablebtn()
	    {
	    }
	
	    public override void OnEventAct(T main)
	    {
	        ssPlayerVehicle.Instance.EnableInput = true;
	    }
	}
	
	/***************************/
	public class ManyManyCar<T> : EventAtom<T>
	{
	    bool m_bManyCarOn = false;
	
	    StateMgr<T> m_stateMgr = null;
	
	    /// <summary>
	    /// Registers the shared updater at construction, before any state runs, so OnEventAct can
	    /// find it later. On and off events built for the same manager share that one updater.
	    /// </summary>
	    public ManyManyCar(StateMgr<T> stateMgr, bool bManyCarOn)
	    {
	        m_bManyCarOn = bManyCarOn;
	        stateMgr.PushAtomUpdaterRaw(AtomUpdater<T>.EType.EAT_ManyManyCar);
	
	        m_stateMgr = stateMgr;
	    }
	
	    public override void OnEventAct(T main)
	    {
	        // The cast yields null if no updater of this type was created or it is not a
	        // ManyManyCarUd, and the event then does nothing.
	        ManyManyCarUd<T> mmCarud = m_stateMgr.GetAtomUpdater(AtomUpdater<T>.EType.EAT_ManyManyCar) as ManyManyCarUd<T>;
	        if (null != mmCarud)
	        {
	            mmCarud.SetManyManyCarOn(m_bManyCarOn);
	        }
	    }
	}
	
	/***************************/
	public class GoCenter<T> : EventAtom<T>
	{
	    public GoCenter()
	    {
	    }
	
	    public override void OnEventAct(T main)
	    {
	        // Input is switched off before the Straight command is issued; Enablebtn is the event
	        // that switches it back on.
	        ssPlayerVehicle.Instance.EnableInput = false;
	        ssPlayerVehicle.Instance.Turn2ChannelNoShake(ssPlayerVehicle.CommandAction.Straight);
	    }
	}
	
	/***************************/
	public class StartBtnProc : EventAtom<MenuToturialStart>
	{
	    public StartBtnProc()
	    { 
	    }
	
	    public override void OnEventAct(MenuToturialStart tutorMain)
	    {
	        tutorMain.StartNotifyBtnProc();
	    }
	}
	
	/****************************/
	public class InputKey : EventAtom<MenuToturialStart>
	{
	    public enum EParaType
	    {
	        EIT_ForbidAll,
	        EIT_Notify,
	        EIT_Normal0,
	        EIT_ForbidLeft,
	        EIT_ForbidRight,
	        EIT_NormAllBtn1,
	    }
	
	    EParaType m_eParaType;
	
	    /// <summary>
	    /// Used only by EIT_Notify, where it is cast to ETutCtrlBtn to choose the button.
	    /// </summary>
	    int m_iPara;
	
	    public InputKey(EParaType eParaType, int iPara=0)        
	    {
	        m_eParaType = eParaType;
	        m_iPara = iPara;
	    }
	
	    /// <summary>
	    /// Each layout helper below sets all three buttons and then calls this to present them.
	    /// </summary>
	    public static void PresentAllBtn(MenuToturialStart tutorMain)
	    {
	        tutorMain.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left);
	        tutorMain.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right);
	        tutorMain.PresentBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump);
	    }
	
	    /// <summary>
	    /// Left and right are normal and jump is hidden; NormAllBtn1 differs only in showing jump
	    /// as normal.
	    /// </summary>
	    public static void NormAllBtn0(MenuToturialStart tutorMain)
	    {
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left, MenuToturialStart.ETutBtnState.ETS_Normal);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right, MenuToturialStart.ETutBtnState.ETS_Normal);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Hide);
	        PresentAllBtn(tutorMain);
	    }
	    
	    public static void NormAllBtn1(MenuToturialStart tutorMain)
	    {
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left, MenuToturialStart.ETutBtnState.ETS_Normal);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right, MenuToturialStart.ETutBtnState.ETS_Normal);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Normal);
	        PresentAllBtn(tutorMain);
	    }
	
	    public static void ForbidAllBtn(MenuToturialStart tutorMain)
	    {
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left, MenuToturialStart.ETutBtnState.ETS_Forbid);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right, MenuToturialStart.ETutBtnState.ETS_Forbid);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Hide);
	        PresentAllBtn(tutorMain);
	    }
	
	    public static void ForbidLeft(MenuToturialStart tutorMain)
	    {
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left, MenuToturialStart.ETutBtnState.ETS_Forbid);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right, MenuToturialStart.ETutBtnState.ETS_Normal);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Hide);
	        PresentAllBtn(tutorMain);
	    }
	
	    public static void ForbidRight(MenuToturialStart tutorMain)
	    {
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Left, MenuToturialStart.ETutBtnState.ETS_Normal);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Right, MenuToturialStart.ETutBtnState.ETS_Forbid);
	        tutorMain.SetBtnState(MenuToturialStart.ETutCtrlBtn.EFB_Jump, MenuToturialStart.ETutBtnState.ETS_Hide);
	        PresentAllBtn(tutorMain);
	    }
	
	    public static void NotifyClick(MenuToturialStart tutorMain,
	                                    MenuToturialStart.ETutCtrlBtn notifyInput)
	    {
	        // Forbids every button first, so the chosen button is the only one left in the
	        // notify-click state.
	        InputKey.ForbidAllBtn(tutorMain);
	
	        tutorMain.SetBtnState(notifyInput, MenuToturialStart.ETutBtnState.ETS_NotifyClk);
	        tutorMain.PresentBtnState(notifyInput);
	    }
	
	    //------
	    public override void OnEventAct(MenuToturialStart tutorMain)
	    {
	        // Dispatches on the layout chosen in the constructor; each EParaType value has its own
	        // branch.
	        if (m_eParaType == EParaType.EIT_ForbidAll)
	        {
	            ForbidAllBtn(tutorMain);
	        }
	        else if (m_eParaType == EParaType.EIT_Notify)
	        {
	            NotifyClick(tutorMain, (MenuToturialStart.ETutCtrlBtn)m_iPara);
	        }
	        else if (m_eParaType == EParaType.EIT_Normal0)
	        {
	            NormAllBtn0(tutorMain);
	        }
	        else if (m_eParaType == EParaType.EIT_ForbidLeft)
	        {
	            ForbidLeft(tutorMain);
	        }
	        else if (m_eParaType == EParaType.EIT_ForbidRight)
	        {
	            ForbidRight(tutorMain);
	        }
	        else if (m_eParaType == EParaType.EIT_NormAllBtn1)
	        {
	            NormAllBtn1(tutorMain);
	        }
	    }
	}
	
	/*************************/
	public class leftbtnHighlight<T> : EventAtom<T>
	{
	    public leftbtnHighlight()
	    { 
	    }
	
	    public override void OnEventAct(T main)
	    {
	        // Needs a scene object named LeftButton that already has a TweenColor. The tween is
	        // reconfigured to ping-pong every 0.6 s between the two colours below.
	        GameObject gobj = GameObject.Find("LeftButton");
	        TweenColor tp = gobj.GetComponent<TweenColor>();
	        tp.style = UITweener.Style.PingPong;
	        tp.duration = 0.6f;
	        tp.from = new Color(0, 0, 0, 0.5f);
	        tp.to = new Color(0.14f, 1.0f, 1.0f, 1.0f);
	    }
	}
	
	/*************************/
	public class rightbtnHighlight<T> : EventAtom<T>
	{
	    public rightbtnHighlight()
	    {
	    }
	
	    public override void OnEventAct(T main)
	    {
	        GameObject gobj = GameObject.Find("RightButton");
	        TweenColor tp = gobj.GetComponent<TweenColor>();
	        tp.style = UITweener.Style.PingPong;
	        tp.duration = 0.6f;
	        tp.from = new Color(0, 0, 0, 0.5f);
	        tp.to = new Color(0.14f, 1.0f, 1.0f, 1.0f);
	    }
	}
	
	public class doubtnHighlight<T> : EventAtom<T> 
	{
		static public GameObject lbtn;
		static public GameObject rbtn;
		static public TweenColor tp1;
		static public TweenColor tp2;
		
	    public doubtnHighlight()
	    { 
	    }
	
	    public override void OnEventAct(T main)
	    {
			// The static fields are shared by all instances, so the lookup and AddComponent run
			// only while either cached button is null.
			if(lbtn == null||rbtn == null)
			{
		        lbtn = GameObject.Find("LeftButton");
		        rbtn = GameObject.Find("RightButton");
		        tp1 = rbtn.AddComponent<TweenColor>();
		        tp2 = lbtn.AddComponent<TweenColor>();
			}
			tp1.style = UITweener.Style.PingPong;
	        tp1.duration = 0.6f;
	        tp1.from = new Color(0, 0, 0, 0.5f);
	        tp1.to = new Color(0.14f, 1.0f, 1.0f, 1.0f);
	        
	        // The left tween is fetched again with GetComponent on each call instead of using the
	        // value cached above.
	        tp2 = lbtn.GetComponent<TweenColor>();
	        tp2.style = UITweener.Style.PingPong;
	        tp2.duration = 0.6f;
	        tp2.from = new Color(0, 0, 0, 0.5f);
	        tp2.to = new Color(0.14f, 1.0f, 1.0f, 1.0f);
	    }		
	}
	
	/*************************/
	public class jumpbtnHighlight<T> : EventAtom<T>
	{
	    public jumpbtnHighlight()
	    { 
	    }
	
	    public override void OnEventAct(T main)
	    {
	        // Gives the jump button the same 0.6 s ping-pong between the same two colours as the
	        // other highlights.
	        GameObject gobj = GameObject.Find("JumpButton");
	        gobj.AddComponent<TweenColor>();
	        TweenColor tp = gobj.GetComponent<TweenColor>();
	        tp.style = UITweener.Style.PingPong;
	        tp.duration = 0.6f;
	        tp.from = new Color(0, 0, 0, 0.5f);
	        tp.to = new Color(0.14f, 1.0f, 1.0f, 1.0f);
	    }
	}
}
