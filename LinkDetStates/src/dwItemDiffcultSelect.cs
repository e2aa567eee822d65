/*
 * Fills one difficulty-level entry of a drift copy from a CopyLevelCfg. When the entry is entered,
 * it either shows a fading lock notice or opens that level's detail view. FillData must run first,
 * because it stores the index, parent dialog and config that OnEnterDiffcultLevel reads, and it
 * sets m_bLocked from the team level.
 */
using UnityEngine;


public class dwItemDiffcultSelect : MonoBehaviour
{
    	public Transform BkgTrans;
    	public UILabel	 IDLabel;
    	public UILabel	 TitleLabel;
    	public UILabel	 RequireLabel;
    
    	public Transform LockTrans;
    	public UILabel	 LockLabel;
    	public Transform BGColorCircle;
        
    	
    	private int m_wLevelIdx;
    	private GameObject m_ParentDialog;
    	private Protocol.CopyLevelCfg m_Cfg;
    	private Protocol.ENMDRIFTCOPYTYPE m_copyType = Protocol.ENMDRIFTCOPYTYPE.ENMDRIFTCOPYTYPE_DRIFT_DEBUFF;
    	[HideInInspector]
    	public bool m_bLocked = true;
    
    	
    	public void FillData(int LevelIdx, GameObject parentDialog, Protocol.ENMDRIFTCOPYTYPE copyType, Protocol.CopyLevelCfg cfg)
    	{
    		// A null config leaves the entry and all stored fields untouched.
    		if(cfg != null)
            {
            	m_copyType = copyType;
            	m_wLevelIdx = LevelIdx;
            	m_ParentDialog = parentDialog;
            	m_Cfg = cfg;
            
            	if(BkgTrans != null)
            	{
            		ssUtil.SetObjActive(BkgTrans, false);
            		BkgTrans.gameObject.active = true;
                    // After the background is reset, the child named SlicedSprite plus the picture
                    // ID is enabled, e.g. picture 4 selects SlicedSprite4.
                    ssUtil.SetObjActive(BkgTrans.Find("SlicedSprite" + cfg.wPictureID), true);
            	}
            	
            	if(IDLabel != null)
                {
                	// Shows the zero-based copy ID as a one-based number: wCopyID 0 displays 1.
                	IDLabel.text = (cfg.wCopyID+1).ToString();
                }
            	
            	if(TitleLabel != null)
                {
                	TitleLabel.text = StringUtility.UTF8BytesToString(ref cfg.szTitle);
                }
            	
            	if(RequireLabel != null)
                {
                	// The requirement line is visible only when a special car type is set; its
                	// text combines the localized type name with the required car count.
                	ssUtil.SetObjActive(RequireLabel.gameObject, cfg.bSpecCarType != 0);
                	string strDesc = Localization.instance.Get("dwDiffcultRequire");
                	RequireLabel.text = string.Format(strDesc,
                		Localization.instance.Get("dwCarType"+cfg.bSpecCarType),
                        cfg.bSpecCarNum
                		);
                }
                
                m_bLocked = ShouldLock(cfg);
                
                ssUtil.SetObjActive(LockTrans, m_bLocked);
                
                if(LockLabel != null)
                {
                    LockLabel.text = string.Format(Localization.instance.Get("dwDiffcultLock")
                        );
                }
                
                if(BGColorCircle != null)
            	{
            		ssUtil.SetObjActive(BGColorCircle, false);
            		BGColorCircle.gameObject.active = true;
            		
            		if(m_bLocked)
            		{
            			ssUtil.SetObjActive(BGColorCircle.Find("BG_colorCircle0"), true);	
            		}
            		else
            		{
            			// Unlocked entries cycle through six colours: wCopyID 7 gives 7 % 6 + 1 =
            			// 2, so BG_colorCircle2 is used; circle 0 is kept for locked entries.
            			ssUtil.SetObjActive(BGColorCircle.Find("BG_colorCircle" + (cfg.wCopyID % 6 + 1)), true);	
            		}
            	}
            }
    	}
    	
    
    	private bool ShouldLock(Protocol.CopyLevelCfg cfg)
    	{
    		// Locked while the team level is strictly below the round's unlock level: team level
    		// 11 with unlock level 12 is locked, and 12 is open.
    		return ssPlayerInfo.dwCarTeamLv < cfg.stRoundCfg.bUnlockLevel;
    	}
    	
    	
        //进入难度选择界面
        private void OnEnterDiffcultLevel()
        {
        	if(m_bLocked)
        	{
                DialogFadeInOut.CreateFadeDialog(ViewGarage.Instance.transform,
                        string.Format(Localization.instance.Get("dwDiffcultLocked"), m_Cfg.stRoundCfg.bUnlockLevel),
                        0.5f, 1.0f, 0.5f);
        	}
        	else
            {
        		// The chosen level index goes into the static dwStationCfg field before the garage
        		// switches to the level-detail state.
        		dwStationCfg.m_LevelIndex = m_wLevelIdx;
        		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_DETAIL);
                
        		if(m_ParentDialog != null)
        		{
        			// DontRequireReceiver makes the close request a no-op if the parent has no
        			// OnClose handler.
        			m_ParentDialog.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
        		}
        	}
        }
    
}
