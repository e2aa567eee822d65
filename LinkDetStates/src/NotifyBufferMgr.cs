/*
 * Announces on its first frame which of four buffer types are active for the player.
 * NotifyBufferMgr checks whether announcements apply and fills one NotifyBufferItem slot per
 * active buffer. A coroutine then fades the slots in one by one, slides them off, hands over to
 * the gem label switch and finally destroys its own object. NotifyBufferItem handles one slot's
 * display, and its static helpers show or hide any UI object either at once or by an alpha fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotifyBufferItem : MonoBehaviour
{
    public UISprite m_objIcon;
    public GameObject m_objStr;
    
    /// <summary>
    /// Sets the slot's sprite and localized text for one of four buffer types; any other type
    /// leaves the slot as it was.
    /// </summary>
    public void SetData(EBufferType type)
    {
		if (type == EBufferType.EBT_RADAR)
        {
            m_objIcon.spriteName = "Big17";
            m_objStr.GetComponent<UILabel>().text = Localization.instance.Get("NotifyBuffer_RADAR");
        }
        else if (type == EBufferType.EBT_SCORE_ENHANCER)
        {
            m_objIcon.spriteName = "Big18";
            m_objStr.GetComponent<UILabel>().text = Localization.instance.Get("NotifyBuffer_SCORE_ENHANCER");
        }
        else if (type == EBufferType.EBT_MASS_ENLARGER)
        {
            m_objIcon.spriteName = "Big16";
            m_objStr.GetComponent<UILabel>().text = Localization.instance.Get("NotifyBuffer_MASS_ENLARGER");
        }
        else if (type == EBufferType.EBT_EFFICIENT_GAS)
        {
            m_objIcon.spriteName = "Big19";
            m_objStr.GetComponent<UILabel>().text = Localization.instance.Get("NotifyBuffer_EFFICIENT_GAS");
        }
    }
    
    /// <summary>
    /// Fade-out callback: deactivates the faded object, if it still exists, once the tween ends.
    /// </summary>
    private static void OnHideOver(UITweener tween)
    {
        if (tween.gameObject)
        {
            tween.gameObject.SetActiveRecursively(false);
        }
    }
    
    /// <summary>
    /// Without bLerpProc the object is switched at once. With it, showing activates the object at
    /// alpha 0 and fades it up. Hiding starts from alpha 1 and deactivates the object only when the
    /// fade finishes, so it stays active for fLerpPara seconds.
    /// </summary>
    public static void ShowObjEx(GameObject obj, bool bShow, bool bLerpProc = false, float fLerpPara = 0.5f)
    {
        if (!bLerpProc)
        {
            obj.SetActiveRecursively(bShow);
        }
        else
        {
            if (bShow)
            {
                obj.SetActiveRecursively(true);
                NotifyBufferItem.SetAlphaImm(obj, 0f);
                MultiTweenAlpha.Begin(obj, fLerpPara, 1f, -1f);
            }
            else
            {
                NotifyBufferItem.SetAlphaImm(obj, 1f);
                var tweenAlpha = MultiTweenAlpha.Begin(obj, fLerpPara, 0f, 1f);
                tweenAlpha.onFinished = OnHideOver;
            }
        }
    }
    
    /// <summary>
    /// Sets alpha on the object's own widget and on every widget beneath it;
    /// GetComponentsInChildren also returns the root's own widget.
    /// </summary>
    public static void SetAlphaImm(GameObject objSet, float fAlpha)
    {
        UIWidget widg = objSet.GetComponent<UIWidget>();
        if (widg != null)
        {
            widg.alpha = fAlpha;
        }
        
        UIWidget[] widgList = objSet.GetComponentsInChildren<UIWidget>();
        foreach (var pA in widgList)
        {
            pA.alpha = fAlpha;
        }
    }
    
    public void LerpGo()
    {
        // Slides the slot to 1000 units right of its current position over 0.5 s.
        var vecGo = gameObject.transform.localPosition + new Vector3(1000, 0f, 0f);
        var tweenPos = TweenPosition.Begin(gameObject, 0.5f, vecGo);
        tweenPos.method = UITweener.Method.EaseInOut;
    }
}

public class NotifyBufferMgr : MonoBehaviour
{
    public GameUILabelSwitch uiLabelSwitch;

    public GameObject[] m_objNotifyBuffers;
    private int m_iShowWidgetIndex;
    public AudioClip m_effSound = null;
    private bool m_bUpdate = false;

	private EBufferType[] JudgeList = new EBufferType[]
	{
		EBufferType.EBT_RADAR,
         EBufferType.EBT_SCORE_ENHANCER,
         EBufferType.EBT_MASS_ENLARGER,
         EBufferType.EBT_EFFICIENT_GAS,
	};
	
	private int m_GemNum = 0;
	private string[] m_GemDesc = new string[4];

    /// <summary>
    /// Set-up waits for the first Update and runs only once.
    /// </summary>
    void Update()
    {
        if (!m_bUpdate)
        {
            m_bUpdate = true;
            _Init();
        }
    }

    private bool BufferActive(ssBufferMgr bufferMgr, EBufferType eType)
    {
        // A buffer counts as active when the VIP level is above 0 and the VIP free-item list holds
        // its enum value as a uint, or when the buffer manager reports it active.
        if ((ssVipData.m_VipLevel > 0) && ssVipData.m_VipFreeItemID.Contains((uint)eType))
        {
            return true;
        }
        else if (bufferMgr.IsBufferActive(eType))
        {
            return true;
        }
        return false;
    }

    private void _Init()
    {
        var vehicleInfo = ssVehicleData.QueryVehicleInfo(ssPlayerInfo.CurVehicleID, true);
        var para = ssPlayerInfo.Instance.StartGameDataParam;
		
		bool bHaveGem = vehicleInfo != null && para != null;
		
        // With nothing to announce, both the label switch and this manager are destroyed and no
        // coroutine starts.
        if (!NeedProcNotify())
        {
            Destroy(uiLabelSwitch.gameObject);
            Destroy(gameObject);
            return;
        }
		
		if ( m_GemNum == 0 )
		{
			Destroy(uiLabelSwitch.gameObject);
		}
		
        ssBufferMgr bufferMgr = ssBufferMgr.Instance;
        // Slots are filled in JudgeList order, so an active radar buffer always takes the first
        // slot.
        for (int i=0, iMax=JudgeList.Length; i<iMax; ++i)
        {
            if (BufferActive(bufferMgr, JudgeList[i]))
            {
                _PushNotifyShow(JudgeList[i]);
            }
        }
        
		StartCoroutine(CoroutineProc());
    }
	
	/// <summary>
	/// Announcements are skipped in the tutorial, in world PVP and in relay mode; otherwise any
	/// gems or at least one active buffer is enough.
	/// </summary>
	bool NeedProcNotify()
	{
		if ( ssGame.bTutorial )
			return false;
		
		if ( ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP ) // world pvp; just return false
			return false;
			
		if ( ssGameWorld.Instance.IsInRelayMode )
			return false;
			
        if ( m_GemNum > 0 )
			return true;
			
        ssBufferMgr bufferMgr = ssBufferMgr.Instance;
		
        int idx = 0;
        for (int i=0, iMax=JudgeList.Length; i<iMax; ++i)
        {
            if (BufferActive(bufferMgr, JudgeList[i]))
            {
                idx++;
            }
        }

        if ( idx == 0 )
		{
			return false;
		}
        
		return true;
	}
    
    /// <summary>
    /// m_iShowWidgetIndex counts filled slots; m_objNotifyBuffers needs one entry per active
    /// buffer, up to four, or this indexes past its end.
    /// </summary>
    void _PushNotifyShow(EBufferType type)
    {
        GameObject objNotify = m_objNotifyBuffers[m_iShowWidgetIndex++];
        objNotify.GetComponent<NotifyBufferItem>().SetData(type);
    }
    
    /// <summary>
    /// Shows or hides the in-game input buttons. It also handles the game record outside station
    /// UI, with its first effect switched off, and the single task panel only outside free mode,
    /// station UI and theme-track mode.
    /// </summary>
    void _ShowInGameUI(bool bShow, bool bLerpProc)
    {
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuInGame menuIngame = MenuComponent<MenuInGame>.Instance;
            for (int i=0, iCncl=menuIngame.m_inputBtns.Length; i<iCncl; ++i)
            {
                NotifyBufferItem.ShowObjEx(menuIngame.m_inputBtns[i], bShow, bLerpProc, 0.5f);
            }

            if(!MenuInGame.bStationModeUI)
            {
                NotifyBufferItem.ShowObjEx(menuIngame.m_GameRecord, bShow, bLerpProc, 0.5f);
                MenuComponent<MenuInGame>.Instance.m_GameRecord.GetComponent<MenuGameRecord>().m_Effect1.SetActiveRecursively(false);
            }
			
			if ( ssPlayerInfo.m_RaceMode != Protocol.GameMode.GAME_FREEMODE && !MenuInGame.bStationModeUI && !ssGameWorld.Instance.IsInThemeTrackMode )
			{
				NotifyBufferItem.ShowObjEx(menuIngame.m_SingleTask, bShow, bLerpProc, 0.5f);
			}
        }
    }

    IEnumerator CoroutineProc()
    {
        // Unity's bool test on uiLabelSwitch is false once it has been destroyed.
        if (uiLabelSwitch)
        {
            uiLabelSwitch.gameObject.SetActiveRecursively(false);
        }

        // Every slot starts hidden, whether filled or not.
        for (int i=0; i<m_objNotifyBuffers.Length; ++i)
        {
            var objNotify = m_objNotifyBuffers[i];
            if (objNotify)
            {
                NotifyBufferItem.ShowObjEx(objNotify, false, false, 0.5f);
            }
        }

        yield return new WaitForSeconds(0.1f);
        if (!ssGameWorld.Instance.IsInStationMode) // station mode don't need to show notify buffer
        {
            // Filled slots fade in 0.8 s apart, each with the sound, then slide off 0.1 s apart.
            // Example: 3 buffers take 0.1 + 2.4 + 0.3 = 2.8 s before the gem info step.
            for (int i=0; i<m_iShowWidgetIndex; ++i)
            {
                GameObject objNotify = m_objNotifyBuffers[i];
                NotifyBufferItem.ShowObjEx(objNotify, true, true, 0.5f);
                ssAudioManager.PlaySfx(m_effSound, false, 1f, SoundEffectType.NONE);
                yield return new WaitForSeconds(0.8f);
            }
        }

        if (!ssGameWorld.Instance.IsInStationMode) // station mode don't need to show notify buffer
        {
            for (int i = 0; i < m_iShowWidgetIndex; ++i)
            {
                GameObject objNotify = m_objNotifyBuffers[i];
                NotifyBufferItem item = objNotify.GetComponent<NotifyBufferItem>();
                item.LerpGo();
                yield return new WaitForSeconds(0.1f);
            }
        }
        
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        if (playerVehicle != null)
        {
            // Both button-pressed flags on the player vehicle are cleared.
            playerVehicle.LeftBtnPressed = playerVehicle.RightBtnPressed = false;
        }
        
		if ( uiLabelSwitch )
		{
			uiLabelSwitch.gameObject.SetActiveRecursively(true);
			StartCoroutine( uiLabelSwitch.StartShowGemInfo( m_GemNum, m_GemDesc ) );
		}
        // The object stays 6 s when four or more gems are shown and 4 s otherwise, then is
        // destroyed immediately.
        if (m_GemNum >= 4)
        {
            yield return new WaitForSeconds(6f);
        }
        else
        {
            yield return new WaitForSeconds(4f);
        }
        DestroyImmediate(gameObject);
    }
}
