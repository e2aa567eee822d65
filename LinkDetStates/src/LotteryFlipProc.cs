/*
 * Animates a lottery draw result on card objects the caller passes in, driven by one coroutine
 * that StartShowResItems starts. The coroutine squeezes each card edge-on and reopens it showing
 * its back, then gathers all cards at one point. It plays the draw effect on whichever of the two
 * lottery menus exists and hides the cards beyond the award count. The remaining cards spread back
 * out, squeeze again and open on the awards from the server response. AllGoto saves the positions
 * that AllGoBack reads, so AllGoto must run first.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[RequireComponent( typeof(ClipPanelInitPos) )]
public class LotteryFlipProc : SimpMonoSingleton<LotteryFlipProc>
{
    private bool m_bFlipInOver = false;
    public int m_iFixPosAwardNum = 5;
    public Vector3 m_vecCenterPos;
	public float m_fLotteryWidth;
    public GameObject m_objClipPanel;
	public float startPanelY = -73;
	public float startPanelClipY = -7.3f;
	
	void Awake()
	{
		SetStPointer( this );
	}
	
	void OnDestroy()
	{
		SetStPointer( null );
	}
    
    public void StartShowResItems(Dictionary<int, GameObject> lotteryList, Protocol.CSResDrawLotteryPara resDrawLotteryPara)
    {
        StartCoroutine(XCPlayLotteryItemsEff(lotteryList, resDrawLotteryPara));
    }
    
    private void OnFlipInFinished(UITweener tween)
    {
        m_bFlipInOver = true;
    }
    
    /// <summary>
    /// Scaling x to 0 over 0.1 s turns each card edge-on; the returned duration is how long the
    /// caller waits before swapping faces.
    /// </summary>
    private float FlipCardsIn(Dictionary<int, GameObject> lotteryList)
    {
        foreach (var lotteryObj in lotteryList.Values)
        {
            var tweenScale = TweenScale.Begin(lotteryObj, 0.1f, new Vector3(0, 1, 1));
            tweenScale.onFinished = OnFlipInFinished;
        }

        return 0.1f;
    }
    
    private void FlipCardsOut_Back(Dictionary<int, GameObject> lotteryList)
    {
        foreach (var lotteryObj in lotteryList.Values)
        {
            var lotteryData = lotteryObj.GetComponent<ItemLotteryData>();
            lotteryData.ShowItemBack();
            TweenScale.Begin(lotteryObj, 0.1f, new Vector3(1, 1, 1));
        }
    }
    
    /// <summary>
    /// Cards are matched to awards in dictionary enumeration order: the first bAwardNum cards get
    /// astAwardInfo[0], [1] and so on, and every later card is deactivated.
    /// </summary>
    private void FlipCardsOut_ShowResult(Dictionary<int, GameObject> lotteryList, Protocol.CSResDrawLotteryPara resDrawLotteryPara)
    {
        int iItemIndex = 0;
        int iLotteryResultNum = resDrawLotteryPara.bAwardNum;
        foreach (var lotteryObj in lotteryList.Values)
        {
            if (iItemIndex < iLotteryResultNum)
            {
                Protocol.AwardInfo curAwardInfo = resDrawLotteryPara.astAwardInfo[iItemIndex];
                var lotteryData = lotteryObj.GetComponent<ItemLotteryData>();
                lotteryData.ShowItemFront();
                lotteryData.FillAwardResultItem(curAwardInfo);
                TweenScale.Begin(lotteryObj, 0.1f, new Vector3(1, 1, 1));
            }
            else
            {
                lotteryObj.SetActiveRecursively(false);
            }
            ++iItemIndex;
        }
    }
    
    /// <summary>
    /// Stores each card's local position in its ItemLotteryData before moving it, then tweens every
    /// card to the same point over 0.3 s.
    /// </summary>
    private void AllGoto(Dictionary<int, GameObject> lotteryList, Vector3 willGoPos)
    {
        foreach (var lotteryObj in lotteryList.Values)
        {
            var lotteryData = lotteryObj.GetComponent<ItemLotteryData>();
            lotteryData.m_storedPos = lotteryObj.transform.localPosition;
            var tweenPos = TweenPosition.Begin(lotteryObj, 300f/1000, willGoPos);
            tweenPos.method = UITweener.Method.EaseInOut;
        }
    }
    
    private void AllGoBack(Dictionary<int, GameObject> lotteryList)
    {
        foreach (var lotteryObj in lotteryList.Values)
        {
            var lotteryData = lotteryObj.GetComponent<ItemLotteryData>();
            var savedPos = lotteryData.m_storedPos;
            var tweenPos = TweenPosition.Begin(lotteryObj, 300f/1000, savedPos);
            tweenPos.method = UITweener.Method.EaseInOut;
        }
    }
    
    /// <summary>
    /// Lays the first iResultNum cards in a row one width apart, starting half the row's width left
    /// of the centre. Example: centre x 0, width 100 and 3 results give x -150, -50 and 50; later
    /// cards are not moved.
    /// </summary>
    private void AllGoAroundCenter(Dictionary<int, GameObject> lotteryList, int iResultNum)
    {
        int iItemIndex = 0;
        Vector3 vecTmp = m_vecCenterPos;
        vecTmp.x -= m_fLotteryWidth*iResultNum*0.5f;
        
        foreach (var lotteryObj in lotteryList.Values)
        {
            if (iItemIndex < iResultNum)
            {
                Vector3 vecWillGoTmp = vecTmp;
                vecWillGoTmp.x += m_fLotteryWidth*iItemIndex;
                var tweenPos = TweenPosition.Begin(lotteryObj, 300f/1000, vecWillGoTmp);
                tweenPos.method = UITweener.Method.EaseInOut;
            }
            ++iItemIndex;
        }
    }
    
    /// <summary>
    /// The index stops counting once it reaches the award count, so every card from there on is
    /// deactivated.
    /// </summary>
    private void HideRearNoUse(Dictionary<int, GameObject> lotteryList, Protocol.CSResDrawLotteryPara resDrawLotteryPara)
    {
        int iItemIndex = 0;
        int iLotteryResultNum = resDrawLotteryPara.bAwardNum;
        foreach (var lotteryObj in lotteryList.Values)
        {
            if (iItemIndex < iLotteryResultNum)
            {
                ++iItemIndex;
                continue;
            }
            
            lotteryObj.SetActiveRecursively(false);
        }
    }
    
    IEnumerator XCPlayLotteryItemsEff(Dictionary<int, GameObject> lotteryList, Protocol.CSResDrawLotteryPara resDrawLotteryPara)
    {
        // Resets the clip panel through the required ClipPanelInitPos before any card moves.
        GetComponent<ClipPanelInitPos>().SetClipPanelInit();
        
        if (MenuComponent<MenuLottery>.HasInstance)
        {
            // A tip count of -1 is passed while the draw plays; the real award count is passed at
            // the end.
            MenuComponent<MenuLottery>.Instance.CheckDragTips(-1);
        }
        
        if (MenuComponent<MenuBuyVIPMod>.HasInstance)
        {
            MenuComponent<MenuBuyVIPMod>.Instance.CheckDragTips(-1);
        }
        
        //翻入
        float delayTime = FlipCardsIn(lotteryList);
        yield return new WaitForSeconds(delayTime);

        //翻出
        FlipCardsOut_Back(lotteryList);
        yield return new WaitForSeconds(0.2f);

        //动起来
        Vector3 vecWillGoCenterPosTmp = m_vecCenterPos;
        // All cards gather half a card width left of m_vecCenterPos.
        vecWillGoCenterPosTmp.x -= m_fLotteryWidth*0.5f;
        AllGoto(lotteryList, vecWillGoCenterPosTmp);

        int iLotteryResultNum = resDrawLotteryPara.bAwardNum;
        
        // More awards than cards cannot be shown; after the popup the coroutine yields every frame
        // forever, so none of the later steps run.
        if (iLotteryResultNum > lotteryList.Count)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, "Error:iLotteryResultNum > lotteryList.Count");
            while (true) yield return 0;
        }
        
        yield return new WaitForSeconds(0.2f);
        if (MenuComponent<MenuLottery>.HasInstance)
        {
            MenuComponent<MenuLottery>.Instance.PlayDrawEff(true);
        }
        if (MenuComponent<MenuBuyVIPMod>.HasInstance)
        {
            MenuComponent<MenuBuyVIPMod>.Instance.PlayDrawEff(true);
        }
        // The draw effect stays on for 1.2 s before being switched off.
        yield return new WaitForSeconds(1.2f);

        if (MenuComponent<MenuLottery>.HasInstance)
        {
            MenuComponent<MenuLottery>.Instance.PlayDrawEff(false);
        }
        if (MenuComponent<MenuBuyVIPMod>.HasInstance)
        {
            MenuComponent<MenuBuyVIPMod>.Instance.PlayDrawEff(false);
        }

        HideRearNoUse(lotteryList, resDrawLotteryPara);


		ssLogger.Log("draw num " + resDrawLotteryPara.bAwardNum);
        // With at least m_iFixPosAwardNum awards the cards return to their saved slots and stay
        // movable; with fewer they are centred in a row and moving is forbidden.
        if (resDrawLotteryPara.bAwardNum >= m_iFixPosAwardNum)
        {
			ssLogger.Log("draw lottery go");
            AllGoBack(lotteryList);
            if (MenuComponent<MenuLottery>.HasInstance)
            {
                MenuComponent<MenuLottery>.Instance.ForbidMoveItems(false);
            }
            if (MenuComponent<MenuBuyVIPMod>.HasInstance)
            {
                MenuComponent<MenuBuyVIPMod>.Instance.ForbidMoveItems(false);
            }
        }
        else
        {
			ssLogger.Log("draw lottery go to center");
            AllGoAroundCenter(lotteryList, resDrawLotteryPara.bAwardNum);
            if (MenuComponent<MenuLottery>.HasInstance)
            {
                MenuComponent<MenuLottery>.Instance.ForbidMoveItems(true);
            }
            if (MenuComponent<MenuBuyVIPMod>.HasInstance)
            {
                MenuComponent<MenuBuyVIPMod>.Instance.ForbidMoveItems(true);
            }
        }
        yield return new WaitForSeconds(0.5f);

        if (MenuComponent<MenuLottery>.HasInstance)
        {
            MenuComponent<MenuLottery>.Instance.SwitchLotteryPanelState(MenuLottery.ELotteryPanelState.ELS_AfterDraw);
        }
        if (MenuComponent<MenuBuyVIPMod>.HasInstance)
        {
            MenuComponent<MenuBuyVIPMod>.Instance.SwitchLotteryPanelState(MenuBuyVIPMod.LotteryPanelState.AfterDraw);
        }

        // A second edge-on squeeze, so the result faces appear as the cards open again.
        delayTime = FlipCardsIn(lotteryList);
        yield return new WaitForSeconds(delayTime);
        
        //翻出结果
        FlipCardsOut_ShowResult(lotteryList, resDrawLotteryPara);
        
        RefreshUIGrid();
        
        if (MenuComponent<MenuLottery>.HasInstance)
        {
            MenuComponent<MenuLottery>.Instance.CheckDragTips(resDrawLotteryPara.bAwardNum);
        }
        
        if (MenuComponent<MenuLottery>.HasInstance)
        {
            MenuComponent<MenuLottery>.Instance.OnEndShowResult();
        }
        
        if (MenuComponent<MenuBuyVIPMod>.HasInstance)
        {
            MenuComponent<MenuBuyVIPMod>.Instance.CheckDragTips(resDrawLotteryPara.bAwardNum);
        }
        
        if (MenuComponent<MenuBuyVIPMod>.HasInstance)
        {
            MenuComponent<MenuBuyVIPMod>.Instance.OnEndShowResult();
        }
    }
    
    /// <summary>
    /// Puts the scroll panel back at its start: spring motion stops, the panel y and clip centre y
    /// become startPanelY and startPanelClipY, and z and the clip size are kept. m_objClipPanel
    /// needs both UIPanel and UIDraggablePanel.
    /// </summary>
    private void RefreshUIGrid()
    {
        var clipPanel = m_objClipPanel.GetComponent<UIPanel>();
        if (clipPanel)
        {
			clipPanel.GetComponent<UIDraggablePanel>().DisableSpring();
            clipPanel.transform.localPosition = new Vector3( 0, startPanelY, clipPanel.transform.localPosition.z );
			clipPanel.clipRange = new Vector4( 0, startPanelClipY, clipPanel.clipRange.z, clipPanel.clipRange.w );
        }
    }
}
