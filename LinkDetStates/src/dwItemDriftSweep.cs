/*
 * Fills one row of a sweep result list: a normal or extra title, per-round experience and silver,
 * and a grid of award items. The row then slides in after a delay that grows with its index.
 * FillData parks the animation root off screen and schedules PlayAnimaion through Invoke. That
 * call puts the root back, plays the fly-in clip and asks the sweep menu to scroll to this row.
 */
using System;
using UnityEngine;

public class dwItemDriftSweep : MonoBehaviour
{
    public UILabel TitleLabel = null;
    public UILabel ExpLabel		= null;
    public GameObject SilverIcon = null;
    public UILabel ExpNumLabel = null;
    public UILabel SilverNumLabel = null;
    public UILabel NoAwardTipLabel = null;
    public UIGrid ItemGrid = null;
    public dwItem dwItemPerfab = null;
    public Transform TitleBG = null;
    
    public Animation AnimRoot = null; // 这个来动画的；
    /// <summary>
    /// Kept so the delayed PlayAnimaion call can tell the menu which row it is.
    /// </summary>
    private Int32 m_SweepIndex = 0;

    public void FillData(dwMenuDriftSweep menuSweep,
    	float AnimTime,
    	bool bExtra,
        Int32 sweepIndex,
        Int32 awardNum,
        Protocol.AwardInfo[] AwardInfos,
        UInt32 dwDriftExpPerRound,
        UInt32 dwSilverPerRound)
    {
    	m_SweepIndex = sweepIndex;
    	
    	if(TitleBG != null)
    	{
    		ssUtil.SetObjActive(TitleBG.Find("Extra"), bExtra);
    		ssUtil.SetObjActive(TitleBG.Find("Normal"), !bExtra);
    	}
        
        if (TitleLabel != null)
        {
        	if(bExtra)
        	{
        		TitleLabel.text = Localization.instance.Get("dwDriftSweepTitleExtra");
        	}
        	else
            {
            	// Normal rows use one title key per index, e.g. sweepIndex 2 reads
            	// dwDriftSweepTitle2.
            	TitleLabel.text = Localization.instance.Get("dwDriftSweepTitle" + sweepIndex);
        	}
        }
        
        if (ExpLabel != null && ExpNumLabel != null)
        {
        	ExpLabel.text	= Localization.instance.Get("dwDriftSweepExp");
        	ExpNumLabel.text = dwDriftExpPerRound.ToString();
        	// Extra rows hide the experience and silver figures.
        	ssUtil.SetObjActive(ExpLabel.gameObject, !bExtra);
        	ssUtil.SetObjActive(ExpNumLabel.gameObject, !bExtra);
        }
		
        if (SilverIcon != null && SilverNumLabel != null)
        {
        	SilverNumLabel.text = dwSilverPerRound.ToString();
            
        	ssUtil.SetObjActive(SilverIcon.gameObject, !bExtra);
        	ssUtil.SetObjActive(SilverNumLabel.gameObject, !bExtra);
        }
        
        if (NoAwardTipLabel != null)
        {
        	NoAwardTipLabel.text = Localization.instance.Get("dwDriftSweepNoAwardTip");
        	ssUtil.SetObjActive(NoAwardTipLabel.gameObject, awardNum == 0);
        }
        
        if (dwItemPerfab != null && ItemGrid != null)
        {
            // AwardInfos must hold at least awardNum entries; one item is instantiated per award.
            for (int i = 0; i < awardNum; ++i)
            {
                dwItem curItemResult = UnityEngine.Object.Instantiate(dwItemPerfab) as dwItem;
                if (curItemResult != null)
                {
                	if(menuSweep != null)
	                {
	                	UIButtonMessage btnMsg = curItemResult.GetComponent<UIButtonMessage>();
	                	// Clicks on the item are sent to the sweep menu; this expects the prefab
	                	// to carry a UIButtonMessage.
	                	btnMsg.target = menuSweep.gameObject;
	                }
	                
	                UIDragPanelContents contents = curItemResult.GetComponent<UIDragPanelContents>();
	                if (contents != null)
	                {
	                	// Disabling the drag contents keeps a drag on the item from scrolling a
	                	// panel.
	                	contents.enabled = false;
	                }
	                
                    ssUtil.Attach2Parent(curItemResult.transform, ItemGrid.transform);
                    Protocol.AwardInfo item = AwardInfos[i];
                    curItemResult.transform.parent = ItemGrid.transform;
                    
                    if(item.stContent.stItemValue == null)
                    {
                        ssLogger.LogError("item.stContent.stItemValue == null");
                        // An award without an item value is logged and skipped, but its instance
                        // stays in the grid uninitialised.
                        continue;
                    }
                    
                    curItemResult.InitItem(item,
                            0,
                            false,
                            false,
                            false);
                }
            }
            // The grid is laid out once, after all items are added.
            ItemGrid.Reposition();
        }
        
		if(AnimRoot != null)
		{
			AnimRoot.transform.localPosition = new Vector3(-1000, 0, 0);
			// Rows start one after another: with AnimTime 0.3, row 2 flies in after 0.6 s and row
			// 0 at once.
			this.Invoke("PlayAnimaion", AnimTime * sweepIndex);
		}
    }
    
    private void PlayAnimaion()
    {
    	AnimRoot.transform.localPosition = Vector3.zero;
    	//开场动画
        if (AnimRoot != null && AnimRoot["dwSweepFlyIn"])
        {
            AnimRoot.Play("dwSweepFlyIn");
        }
        
        if(MenuComponent<dwMenuDriftSweep>.HasInstance)
        {
	        // The target Y is the row's negated local Y minus 400: a row at y = -250 gives 250 -
	        // 400 = -150.
	        MenuComponent<dwMenuDriftSweep>.Instance.SetItemParentTargetY(m_SweepIndex, -base.transform.localPosition.y - 400);
        }
    }
}
