/*
 * Drives the lottery menu. RebuildWidget reads the selected entry of
 * ssLotteryData.m_ValidLotteryInfoPara and uses its single-draw cost to choose which currency's
 * draw buttons to show. It then spawns award item prefabs into a grid and fills in the button
 * labels and costs. A draw click checks affordability and sends a request. Each response arrives
 * through ShowResAwardItems, which passes the spawned items to LotteryFlipProc, or queues the
 * response while another result is still being shown. OnEndShowResult takes queued responses one
 * at a time and rebuilds the award grid before each, and the static sTargetDrawType lets
 * OnLotteryBtnClick ask the next rebuild to jump once to a lottery type paid in a given currency.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Protocol;

// 摇奖界面

public class MenuLottery : MenuComponent<MenuLottery>
{
	//  上、中、下部分的整体object
    public GameObject m_objsUp;
    /// <summary>
    /// Only the middle part is searched, by _FillAwardItems, for the UIPanel_Clip/UIGrid child that
    /// receives the award items.
    /// </summary>
    public GameObject m_objsMid;
    public GameObject m_objsDown;

	//  两个摇奖按钮的object
	public GameObject[] m_objDrawBtns;

	// VIP双倍
	public GameObject[] m_VIP;

	//  再来一次摇奖按钮的object
	public GameObject m_objDrawAgainBtn;

  // 道具分类类型
  public enum CurrencyType : int
  {
	  /// <summary>
	  /// GetDrawType returns ECT_None when the draw info is null or has no positive cost, and
	  /// sTargetDrawType is reset to it once it has been read.
	  /// </summary>
	  ECT_None = -1,
	  ECT_Gold,
	  ECT_Trophy,
	  ECT_Point,
	  ECT_Count
  }

	// 点数摇奖按钮的object[注意：目前固定为3个，抽1次，抽3次，抽5次！]
	public GameObject[] m_objDrawWithPointBtns;

  // “点数摇奖”购买按钮上用于显示“点击购买点数”字样的Label
	public UILabel m_labelDrawWithPoint;

	//  当前摇奖界面应该显示的摇奖按钮组（gold or point）
	private GameObject[] currentDrawBtns;

	//------------------------------------------------------
	//  正式开始摇奖之前应该显示的说明文字的object
    public UILabel m_BeforeDrawTips;
    public UILabel m_BeforeDrawTips2;

	//  正式开始摇奖之后应该显示的摇奖结果的object
	public GameObject m_objDrawEff;

	//  滚动时禁止滚动摇奖奖励道具格子object
	public GameObject m_objForbidMoveItems;

	//  钻石摇奖/金币摇奖
	public UILabel m_labCost;
	public GameObject m_GoldIcon;
	public GameObject m_TrophyIcon;
	public GameObject m_PointIcon;
	/// <summary>
	/// Backing field for DrawWith. Assign through the property so that the button groups are
	/// swapped too.
	/// </summary>
	private CurrencyType m_DrawWith;

    [System.Serializable]
    public class TypeBtnCfg
    {
        public GameObject m_objTypeBkPic;
        public UILabel m_lab;
        public string m_strSpriteOn;
        public string m_strSpriteOff;
    };
	//	摇奖类型exclusive标签按钮（文本）
	public TypeBtnCfg[] m_typeBtnCfg;
	//	当前抽奖对应的抽奖信息索引
	public static int ms_iSelLotteryInfoIndex = 0;

	//	道具--> 道具object的Dictionary
	private Dictionary<int, GameObject> m_LotteryList = new Dictionary<int, GameObject>();

	//  滚动提示
	public GameObject m_DragTips;

	//  展示结果时禁止输入的object
	public GameObject m_objForbidInput;

	// 奖励流程中 状态
	public enum ELotteryPanelState
	{
        ELS_BeforeDraw = 1, 	// 刚打开界面（提示信息）
		ELS_AfterDraw,			// 摇奖结束！
	}
	/// <summary>
	/// Moves between the pre-draw layout (current draw buttons, VIP badges and tips shown) and the
	/// post-draw layout (those hidden, the after-draw label and the draw-again button shown).
	/// currentDrawBtns must already have been set through DrawWith, because a null group throws on
	/// Length.
	/// </summary>
	public void SwitchLotteryPanelState(ELotteryPanelState lotteryPanelState)
	{
		switch ( lotteryPanelState )		
		{
			case ELotteryPanelState.ELS_BeforeDraw:
				{
					for(int d = 0; d < currentDrawBtns.Length; d++)
					{
						currentDrawBtns[d].SetActiveRecursively(true);
					}

					// Every VIP badge is shown here. RebuildWidget then calls _FillDrawItems,
					// which hides them all again and shows only the discounted ones.
					for(int v = 0; v < m_VIP.Length; v++)
					{
						m_VIP[v].SetActiveRecursively(true);
					}
				    m_BeforeDrawTips.gameObject.SetActiveRecursively( true );
					// Passing false hides both after-draw labels, whatever m_iLastDrawIndex holds.
					_ShowLab_AfterDraw(false);
					m_objDrawAgainBtn.SetActiveRecursively(false);
				}
				break;

			case ELotteryPanelState.ELS_AfterDraw:
				{	
					for(int d = 0; d < currentDrawBtns.Length; d++)
					{
						currentDrawBtns[d].SetActiveRecursively(false);
					}
					
					for(int v = 0; v < m_VIP.Length; v++)
					{
						m_VIP[v].SetActiveRecursively(false);
					}
					
					m_BeforeDrawTips.gameObject.SetActiveRecursively( false );
					_ShowLab_AfterDraw(true);

					m_objDrawAgainBtn.SetActiveRecursively(true);
				}
				break;
		}
	}

	public void PlayDrawEff(bool bPlay)
	{
		if ( bPlay )
		{
			m_objDrawEff.SetActiveRecursively(true);
		}
		else
		{
			m_objDrawEff.SetActiveRecursively(false);
		}
	}

	public void ForbidMoveItems(bool bForbid)
	{
		if ( bForbid )
		{
			m_objForbidMoveItems.SetActiveRecursively(true);
		}
		else
		{
			m_objForbidMoveItems.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Setting first hides both button groups. It then points currentDrawBtns at the shared
	/// gold/trophy group or at the point group and shows only that one. ECT_None leaves
	/// currentDrawBtns null with no group shown. Gold and trophy share one group; the cost icon set
	/// in _FillDrawItems tells them apart.
	/// </summary>
	private CurrencyType DrawWith
	{
		get
		{
			return m_DrawWith;
		}
		set
		{
			m_DrawWith = value;

            SetGoDisplayStateInArray( m_objDrawBtns, false );           
            SetGoDisplayStateInArray( m_objDrawWithPointBtns, false );
     
            switch( m_DrawWith )
			{
			case CurrencyType.ECT_Gold:
			case CurrencyType.ECT_Trophy:
				currentDrawBtns = m_objDrawBtns;
				break;
			case CurrencyType.ECT_Point:
				currentDrawBtns = m_objDrawWithPointBtns;
				break;
			default:
				currentDrawBtns = null;
				break;
			}
            SetGoDisplayStateInArray( currentDrawBtns, true );
		}
	}
	
	//  摇奖的费用！
	public void RefreshCurrencyIcon()
	{
		// Shows the player's balance of the currency chosen by DrawWith, with only that currency's
		// icon active. With ECT_None all icons stay hidden and m_labCost keeps its earlier text.
		m_GoldIcon.SetActiveRecursively(false);
		m_TrophyIcon.SetActiveRecursively(false);
		m_PointIcon.SetActiveRecursively(false);
		
		switch( DrawWith )
		{
		case CurrencyType.ECT_Gold:
			m_labCost.text = ssPlayerInfo.Gold.ToString();
			m_GoldIcon.SetActiveRecursively(true);
		break;

		case CurrencyType.ECT_Trophy:
			m_labCost.text = ssPlayerInfo.Trophy.ToString();
			m_TrophyIcon.SetActiveRecursively(true);
		break;

		case CurrencyType.ECT_Point:
			m_labCost.text = ssPlayerInfo.Point.ToString();
			m_PointIcon.SetActiveRecursively(true);
		break;

		default:
		break;
		}
	}
		

	/// <summary>
	/// Spawns one ItemLottery prefab for each displayed award that is an item and whose id resolves
	/// through GetThing; other awards are skipped. The keys in m_LotteryList are therefore award
	/// indices and can have gaps, for example 0, 2 and 3 when award 1 is not an item. Callers clear
	/// m_LotteryList first, because an existing key would be overwritten without its object being
	/// destroyed.
	/// </summary>
	private void _FillAwardItems(Protocol.LotteryInfo lotteryInfo)
	{
		//  奖励游戏道具
		GameObject objGrid = m_objsMid.transform.FindChild("UIPanel_Clip").FindChild("UIGrid").gameObject;
		for (int iIndex = 0; iIndex < lotteryInfo.bDisplayAwardNum; iIndex++)
		{
			AwardInfo awardInfo = lotteryInfo.astDisplayAwardInfo[iIndex];
			if (awardInfo.bContentType == (int)EAWARD_CONTENT_TYPE.AWARD_CONTENT_TYPE_ITEM)
			{
				uint dwItemID = awardInfo.stContent.stItemValue.dwItemID;
				SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(dwItemID);
				if ( thing != null )
				{
					// 游戏道具	title
					GameObject lotteryItem = Instantiate( Resources.Load( "UI/Normal/ItemLottery" ) ) as GameObject;
					lotteryItem.transform.parent = objGrid.transform;
					lotteryItem.transform.localScale = Vector3.one;
					lotteryItem.transform.localPosition = Vector3.zero;
					// The object's name is its award index, the same number as its key in
					// m_LotteryList.
					lotteryItem.name = iIndex.ToString();
					m_LotteryList[iIndex] = lotteryItem;

					//	道具具体信息
					ItemLotteryData itemLotteryData = lotteryItem.GetComponent< ItemLotteryData >();
					itemLotteryData.FillAwardItem( awardInfo );
				}
			}
		}
		// Lays out the grid once, after all new children have been parented.
		objGrid.GetComponent< UIGrid >().Reposition();
	}

	/// <summary>
	/// For each draw option, writes the draw-count text, the cost and the cost icon into the button
	/// at the same index of currentDrawBtns. The same index picks the VIP badge, so bDrawInfoNum
	/// must not exceed either array's length. All badges are hidden first and shown again only
	/// where the discount applies.
	/// </summary>
	private void _FillDrawItems(Protocol.LotteryInfo lotteryInfo)
	{
		for(int i=0; i<m_VIP.Length; i++)
		{
			GameObject objVIP = m_VIP[i] as GameObject;
			if(objVIP)
			{
				objVIP.SetActiveRecursively(false);
			}
		}

		//  抽奖按钮 [应该根据次数修改文本！]
		for (int iIndex = 0; iIndex < lotteryInfo.bDrawInfoNum; iIndex++)
		{
			Protocol.LotteryDrawInfo lotteryDrawInfo = lotteryInfo.astDrawInfo[iIndex];
			GameObject objBtn = currentDrawBtns[iIndex];
			GameObject objVIPBtn = m_VIP[iIndex];

            // The child label's name is built from the button's name. For a button named Btn1 the
            // lookup is MenuLottery_Btn1_Label_LotteryCount.
            string strLotteryCountGoName = "MenuLottery_" + objBtn.name + "_Label_LotteryCount";            
            objBtn.transform.FindChild(strLotteryCountGoName).GetComponent<UILabel>().text = string.Format( Localization.instance.Get( "Lottery_DrawNum" ), lotteryDrawInfo.bDrawNum );

			uint dwCost = 0;
			string szConsumeType = string.Empty;
			// viP双倍
			float DisCount = 0.0f;
			if ( lotteryDrawInfo.dwConsumeGold > 0 )
			{
				dwCost = lotteryDrawInfo.dwConsumeGold;
                szConsumeType = "Gold";
				DisCount = (lotteryDrawInfo.dwConsumeGold * ssVipData.m_VipDiscount) / 1000f;
			}
			else if ( lotteryDrawInfo.dwConsumeTrophy > 0 )
			{
				dwCost = lotteryDrawInfo.dwConsumeTrophy;
                szConsumeType = "FriendBounsDiamond1";
				DisCount = (uint)(( lotteryDrawInfo.dwConsumeTrophy * ssVipData.m_VipDiscount) / 1000f);
			}
			else if ( lotteryDrawInfo.dwConsumeLuckPoint > 0 )
			{
				dwCost = lotteryDrawInfo.dwConsumeLuckPoint;
                szConsumeType = string.Empty;
				DisCount = 0.0f;
			}
			else
			{
				ssLogger.LogErrorFinalDistribution("");
				dwCost = 0;
                szConsumeType = string.Empty;
				DisCount = 0.0f;
			}

            // A badge needs a VIP level above zero, the lottery-wide discount flag and a positive
            // value, which rules out point draws.
            if( ssVipData.m_VipLevel > 0 && ssLotteryData.m_IsVipDisCount && DisCount > 0)
			{
                objVIPBtn.transform.Find("Label").GetComponent<UILabel>().text = "" + DisCount.ToString("F0");
                objVIPBtn.SetActiveRecursively(true);
			}

            objBtn.transform.FindChild("Label_Cost").GetComponent<UILabel>().text = dwCost.ToString();

            // Point draws and draws with no cost leave the icon sprite as it was.
            if (szConsumeType != string.Empty)
            {
                objBtn.transform.FindChild("CostIcon").GetComponent<UISprite>().spriteName = szConsumeType;
            }
		}       
	}

	//------------------------------------------------------------------------
	public override void RebuildWidget()
	{
		// A pending target currency reroutes through OnLotteryType, which calls RebuildWidget
		// again. GotoTargetDrawType has already cleared sTargetDrawType, so the second pass goes
		// on to build normally.
		if( GotoTargetDrawType() )
		{
			return;
		}
        //  按照信息进行处理
        Protocol.CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        int iLotteryInfoIndex = ms_iSelLotteryInfoIndex;
        Protocol.LotteryInfo lotteryInfo = lotteryInfoPara.astLotteryInfo[iLotteryInfoIndex];

        // The cost of the single draw decides which currency's button group is shown for the whole
        // lottery type.
        Protocol.LotteryDrawInfo lotteryDrawInfo = lotteryInfo.astDrawInfo[(int)Protocol.EAWARD_DRAW_TYPE.AWARD_DRAW_TYPE_ONCE];

		DrawWith = GetDrawType(lotteryDrawInfo);
		
		ForbidMoveItems(false);
		m_objForbidInput.SetActiveRecursively(false);
		PlayDrawEff(false);

		SwitchLotteryPanelState(ELotteryPanelState.ELS_BeforeDraw);

		//  清空所有抽奖道具！
		foreach(GameObject itemPos in m_LotteryList.Values)
		{
            // Detaching first takes the item out of the grid's children at once, because Destroy
            // only takes effect later in the frame, so the next Reposition does not count it.
            itemPos.transform.parent = null;

			UnityEngine.Object.Destroy(itemPos);
		}
		m_LotteryList.Clear();

		//	摇奖信息类型总共固定3个![根据存在的抽奖信息确定显示什么]
		for ( int iTempLotteryInfoIndex = 0; iTempLotteryInfoIndex < 3; iTempLotteryInfoIndex++ )
		{
			// Exactly three type tabs are expected, so m_typeBtnCfg and astLotteryInfo need at
			// least three entries each. An open type shows its title, and a closed one shows
			// localized not-open text in grey. Every highlight is cleared here so that only the
			// selected tab is lit afterwards.
			TypeBtnCfg typeBtnCfg = m_typeBtnCfg[iTempLotteryInfoIndex];
			
			Protocol.LotteryInfo tempLotteryInfo = lotteryInfoPara.astLotteryInfo[iTempLotteryInfoIndex];
			if ( tempLotteryInfo.bIsOpen > 0 )
			{
				typeBtnCfg.m_lab.text = StringUtility.UTF8BytesToString( ref tempLotteryInfo.szTitle );
				typeBtnCfg.m_lab.color = new Color( (float) 255/(float) 255,(float) 237/(float) 255,(float) 128/(float) 255);

			}
			else
			{	
				typeBtnCfg.m_lab.text = Localization.instance.Get( "Lottery_TypeNotOpen" );
				typeBtnCfg.m_lab.color = new Color( (float) 162/(float) 255,(float) 162/(float) 255,(float) 162/(float) 255);
			}
			typeBtnCfg.m_objTypeBkPic.active = false;
		}
	
		//  设置新的选中的按钮
		m_typeBtnCfg[iLotteryInfoIndex].m_objTypeBkPic.active = true;

		_FillAwardItems( lotteryInfo );

		// Passing -1 always hides the drag hint, since -1 is not above 5.
		CheckDragTips( -1 );

		_FillDrawItems( lotteryInfo );

        GetComponent< ClipPanelInitPos >().SetClipPanelInit();
		RefreshCurrencyIcon();
		
		FillGetPointData();		

		// Type index 0 uses the first tip text; every other type uses the second.
		if( ms_iSelLotteryInfoIndex == 0 )
		{
            m_BeforeDrawTips.text = Localization.instance.Get( "BeforeDrawTips" );
		}
		else
		{
            m_BeforeDrawTips.text = Localization.instance.Get( "BeforeDrawTips2" );
		}
	}
	
    /// <summary>
    /// Shows the drag hint only when more than five awards are passed. For example, 6 shows it,
    /// while 5 or -1 hides it.
    /// </summary>
    public void CheckDragTips( int iShowAwardNum )
    {
        if (iShowAwardNum > 5)
        {
            m_DragTips.SetActiveRecursively(true);
        }
        else
        {
            m_DragTips.SetActiveRecursively(false);
        }
    }

	//block drawing process until show result has been complete!
	//Add lottery result into queue;
	private BoolCrypto isShowingDrawResult = new BoolCrypto(false);

	/// <summary>
	/// Holds responses that arrive while a result is being shown. OnEndShowResult takes them out
	/// one at a time, in arrival order.
	/// </summary>
	private Queue<CSResDrawLotteryPara> drawResultQueue = new Queue<CSResDrawLotteryPara>();

    /// <summary>
    /// Blocks input and raises the showing flag before the flip sequence starts, so
    /// ShowResAwardItems queues any response that arrives while this one is on screen.
    /// </summary>
    public void OnStartShowResult(CSResDrawLotteryPara resDrawLotteryPara)
	{
		m_objForbidInput.SetActiveRecursively(true);
		isShowingDrawResult.Value = true;//set it before StartShowResItems!!!

	    SimpMonoSingleton<LotteryFlipProc>.Instance.StartShowResItems( m_LotteryList, resDrawLotteryPara );
	}

    /// <summary>
    /// Dequeues until it finds a non-null response. The first one found starts DelayShowResult and
    /// returns with input still blocked and the flag still set, which keeps the chain going. Input
    /// is unblocked and the flag cleared only when the queue is empty.
    /// </summary>
    public void OnEndShowResult()
    {
		RefreshCurrencyIcon();// the calling order is critical!RefreshCurrencyIcon6 should execute before Btn state is set to Enable!!!
		
		while (drawResultQueue.Count > 0)//did not warn queue empty now!
		{
			CSResDrawLotteryPara lotteryPara = drawResultQueue.Dequeue();
			if (lotteryPara != null)
			{
				CoroutineManager.StartCoroutine(DelayShowResult(lotteryPara), "DelayShowResult");
				return;
			}
		}
		m_objForbidInput.SetActiveRecursively(false);
		isShowingDrawResult.Value = false;	//we set tag here! not in CoroutineFunc!
    }

    /// <summary>
    /// Destroys the previous award objects and respawns the grid for the currently selected type.
    /// It then starts showing the queued response, which raises the flag again.
    /// </summary>
    IEnumerator DelayShowResult(CSResDrawLotteryPara para)
    {
		yield return 1.5f;
       
		foreach(GameObject itemPos in m_LotteryList.Values)
		{
            itemPos.transform.parent = null;

			UnityEngine.Object.Destroy(itemPos);
		}
		m_LotteryList.Clear();
		
		//  按照信息进行处理
        Protocol.CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        int iLotteryInfoIndex = ms_iSelLotteryInfoIndex;
        Protocol.LotteryInfo needShowLotteryInfo = lotteryInfoPara.astLotteryInfo[iLotteryInfoIndex];
		_FillAwardItems(needShowLotteryInfo);

		OnStartShowResult(para);
    }

	//发送摇奖消息之后会被调用，进行柔化渲染！
    public void ShowResAwardItems(CSResDrawLotteryPara resDrawLotteryPara)
    {
		//Check it! If NGUI Component destroyed when it is running, enabled will be set to false, then we stop effecting
		if (enabled == false)
		{
			return;
		}

		// Only one result is shown at a time; later responses wait in the queue.
		if ( isShowingDrawResult.Value == false )
		{
			OnStartShowResult(resDrawLotteryPara);
		}
		else
		{
			drawResultQueue.Enqueue(resDrawLotteryPara);
		}
    }

    /// <summary>
    /// Drawing again rebuilds the whole panel, which returns it to the pre-draw layout with freshly
    /// spawned award items.
    /// </summary>
    private	void OnDrawAgain()
    {
		RebuildWidget();
	}

    //  抽奖类型切换！
    private void OnLotteryType(int iLotteryInfoIndex)
    {
        //  检查抽奖信息
        Protocol.CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        Protocol.LotteryInfo lotteryInfo = lotteryInfoPara.astLotteryInfo[iLotteryInfoIndex] ;
        // A click on a closed type is ignored and the current selection stays.
        if (lotteryInfo.bIsOpen == 0)
        {
            return;
        }

        ms_iSelLotteryInfoIndex = iLotteryInfoIndex;
        RebuildWidget();
    }
    /// <summary>
    /// Fixed-index handlers for the three type tabs.
    /// </summary>
    private void OnLotteryType0()
    {
        OnLotteryType(0);
    }  
    private void OnLotteryType1()
    {
        OnLotteryType(1);
    }  
    private void OnLotteryType2()
    {
        OnLotteryType(2);
    }
	/// <summary>
	/// Kept static so it survives until the menu is next rebuilt. GotoTargetDrawType reads it and
	/// resets it.
	/// </summary>
	public static CurrencyType sTargetDrawType = CurrencyType.ECT_None;
	/// <summary>
	/// Does nothing when no lottery info has arrived. When the global open flag is zero it shows a
	/// not-open popup. Otherwise it records the menu to return to, selects type 0, stores the
	/// requested currency and switches the garage UI to the lottery state.
	/// </summary>
	public static void OnLotteryBtnClick( CurrencyType targetDrawType = CurrencyType.ECT_None )
    {
		// 检测主界面开关
		Protocol.CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
		if ( lotteryInfoPara == null )
		{
			return;
		}
		if ( lotteryInfoPara.bIsOpen > 0 )
		{
			MenuComponentBase.MenuGo_SetFrom(ViewGarage.m_CurrentUIState);

	        ms_iSelLotteryInfoIndex = 0;		//  默认选中金币抽奖
			sTargetDrawType = targetDrawType;
	        ViewGarage.Instance.SetUIState(ViewGarage.UIState.LOTTERY);
		}
		else
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, null, "", "", Localization.instance.Get( "Lottery_NotOpen" ) );
			return;
		}
	}

	public void PushBroadcastMsg(int iLoop, string strMsg)
	{
		SimpMonoSingleton<LotteryBroadcast>.Instance.PushMsg(iLoop,strMsg);
	}

	public void ClearBroadcastMsg()
	{
		SimpMonoSingleton<LotteryBroadcast>.Instance.ClearMsg();
	}

	/// <summary>
	/// Requests the lottery info again, passing the stored version.
	/// </summary>
	public void OkUpdate()
	{
		ssLotteryData.RequestGetLotteryInfo(ssLotteryData.m_LotteryVer);
	}

	/// <summary> 获取点数 </summary>
	private void FillGetPointData()
	{
		if( m_labelDrawWithPoint )
		{
            // The key is built from the type name, which gives MenuLottery_GetPoint.
            m_labelDrawWithPoint.text = Localization.instance.Get( typeof( MenuLottery ) + "_GetPoint" );
		}		
	}

	/// <summary> 点击获取点数按钮 </summary>
	private void OnClickGetPointBtn()
	{
		MenuGetPoint.GotoGetPointMenu();
	}

    /// <summary> 设置Go显隐状态（数组）（主要用于初始化按钮状态关闭！） </summary>
    private void SetGoDisplayStateInArray( GameObject[] _targetArray, bool _display )
    {
        // Accepts a null array and null entries. DrawWith relies on this when it leaves
        // currentDrawBtns null.
        if( _targetArray != null )
        {
            for( int i = 0, k = _targetArray.Length; i < k; i++ )
            {
                if( null != _targetArray[i] )
                {
                    _targetArray[i].SetActiveRecursively( _display );
                }
            }
        }
    }

	/// <summary> 发送抽奖请求[con/app方式] </summary>
    private void OnDrawClick( int iDrawIndex )
    {
		//  检查抽奖信息
        Protocol.CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
        Protocol.LotteryInfo lotteryInfo = lotteryInfoPara.astLotteryInfo[ms_iSelLotteryInfoIndex];
        Protocol.LotteryDrawInfo lotteryDrawInfo = lotteryInfo.astDrawInfo[iDrawIndex];
        // Nothing is sent when the draw is unaffordable. m_iLastDrawIndex changes only after a
        // request goes out, and _ShowLab_AfterDraw reads it to choose a label.
        bool bMoneyEnough = _IsMoneyOK(lotteryDrawInfo);
        if (bMoneyEnough)
        {
			ssLotteryData.RequestDrawLottery(lotteryInfo.bType, lotteryDrawInfo);

			m_iLastDrawIndex = iDrawIndex;
        }
    }

	/// <summary>
	/// Holds -1 until the first request is sent, and -1 shows neither after-draw label.
	/// </summary>
	private int m_iLastDrawIndex = -1;
	/// <summary>
	/// Checks the first positive cost in the order gold, trophy, luck point, the same order
	/// GetDrawType and _FillDrawItems use. With the VIP discount active, gold and trophy costs are
	/// scaled by m_VipDiscount/1000 and truncated; for example, 300 at 800 becomes 240. A draw with
	/// no positive cost counts as affordable.
	/// </summary>
	private bool _IsMoneyOK(Protocol.LotteryDrawInfo thisDrawInfo)
	{

		if ( thisDrawInfo.dwConsumeGold > 0 )
		{//  评估金币
			if( ssVipData.m_VipLevel > 0 && ssLotteryData.m_IsVipDisCount )			
			{
				return ssItemData.CanAffordCost(Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD, (int)(thisDrawInfo.dwConsumeGold * ssVipData.m_VipDiscount / 1000f ) );
			}
			else
			{
				return ssItemData.CanAffordCost(Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD, (int)thisDrawInfo.dwConsumeGold);
			}
		}
		else if ( thisDrawInfo.dwConsumeTrophy > 0 )
		{//  评估钻石
			if( ssVipData.m_VipLevel > 0 && ssLotteryData.m_IsVipDisCount )			
			{
				return ssItemData.CanAffordCost(Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY, (int)(thisDrawInfo.dwConsumeTrophy * ssVipData.m_VipDiscount / 1000f) );
			}
			else
			{
				return ssItemData.CanAffordCost(Protocol.ENMPAYTYPE.ENMPAYTYPE_TROPHY, (int)thisDrawInfo.dwConsumeTrophy);
			}
		}
		else if ( thisDrawInfo.dwConsumeLuckPoint > 0 )
		{//  评估幸运点数
			return ssItemData.CanAffordPointCost((int)thisDrawInfo.dwConsumeLuckPoint);
		}
		return true;
	}
	
	public GameObject m_objLab_AfterDraw0;
	public GameObject m_objLab_AfterDraw1;

	//摇奖结束后显示一个提示信息界面“按当前标准，摇奖一次，获得X金币/X绑定力量/X钻石！”
	private void _ShowLab_AfterDraw(bool bShow)
	{
		// Both labels are hidden first. When shown, draw index 0 or 1 picks the first label, 2
		// picks the second, and any other value shows neither.
		m_objLab_AfterDraw0.SetActiveRecursively(false);
		m_objLab_AfterDraw1.SetActiveRecursively(false);
		
		if(bShow)
		{
			if(m_iLastDrawIndex == 0 || m_iLastDrawIndex  == 1 )
			{
				m_objLab_AfterDraw0.SetActiveRecursively(true);
			}
			else if ( m_iLastDrawIndex  == 2 )
			{
				m_objLab_AfterDraw1.SetActiveRecursively(true);
			}
		}
	}

    /// <summary>
    /// Fixed-index handlers for the three draw buttons. Their indices match astDrawInfo and the
    /// after-draw label choice.
    /// </summary>
    private void OnDrawClick0()
    {
        OnDrawClick(0);
    }
    private void OnDrawClick1()
    {
        OnDrawClick(1);
    }  
	private void OnDrawClick2()
    {
        OnDrawClick( 2 );
    }

	/// <summary>
	/// Reads sTargetDrawType once and clears it. If a target was set, it scans every lottery type
	/// for the first whose single-draw cost uses that currency, switches to it through
	/// OnLotteryType and returns true, so RebuildWidget stops. It returns false when there is no
	/// target, no info or no match.
	/// </summary>
	private bool GotoTargetDrawType()
	{
		CurrencyType targetDrawType = sTargetDrawType;
		sTargetDrawType = CurrencyType.ECT_None;

		if( CurrencyType.ECT_None != targetDrawType )
		{
			Protocol.CSResGetLotteryInfoPara lotteryInfoPara = ssLotteryData.m_ValidLotteryInfoPara;
			if ( null != lotteryInfoPara )
			{
				for ( int iTempLotteryInfoIndex = 0, iCount = lotteryInfoPara.astLotteryInfo.Length; iTempLotteryInfoIndex < iCount; iTempLotteryInfoIndex++ )
				{
					Protocol.LotteryInfo tempLotteryInfo = lotteryInfoPara.astLotteryInfo[iTempLotteryInfoIndex];
					Protocol.LotteryDrawInfo lotteryDrawInfo = tempLotteryInfo.astDrawInfo[(int)Protocol.EAWARD_DRAW_TYPE.AWARD_DRAW_TYPE_ONCE];
					if( targetDrawType == GetDrawType( lotteryDrawInfo ) )
					{
						targetDrawType = CurrencyType.ECT_None;

						OnLotteryType( iTempLotteryInfoIndex );
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Classifies a draw by its first positive cost in the order gold, trophy, luck point. For
	/// example, gold 0 and trophy 50 give ECT_Trophy. A null draw info, or one with no positive
	/// cost, logs an error and returns ECT_None.
	/// </summary>
	private CurrencyType GetDrawType( Protocol.LotteryDrawInfo _drawInfo )
	{
		if( null != _drawInfo )
		{
			if ( _drawInfo.dwConsumeGold > 0 )
			{//  评估金币
				return CurrencyType.ECT_Gold;
			}
			else if ( _drawInfo.dwConsumeTrophy > 0 )
			{//  评估钻石
				return CurrencyType.ECT_Trophy;
			}
			else if ( _drawInfo.dwConsumeLuckPoint > 0 )
			{//  评估幸运点数
				return CurrencyType.ECT_Point;
			}
		}
		ssLogger.LogErrorFinalDistribution("摇奖消耗模版错");
		return CurrencyType.ECT_None;
	}
}
