/*
 * Drives a lottery menu with two currencies, silver coin and red diamond, each offering a single
 * draw and a ten-draw. Free-draw countdowns are static and are ticked by coroutines on
 * ssGame.Instance, so they keep running while the menu is closed; when one ends it rebuilds the
 * open menu, if there is one. RebuildWidget reads the lottery info for each draw type from
 * ssLotteryData and sets up the buttons, timers and labels from it. Buy handlers send a request
 * only while LastLotteryInfo is null and isLockLottery is false. ShowResult opens the result
 * panel, and its done callback queues the won car ids for FlauntNewCar to present one by one.
 */
using System.Collections.Generic;
using UnityEngine;

public class dwMenuLottery : MenuComponent<dwMenuLottery>
{
    public enum LotteryType
    {
        ELT_SilverCoin,
        ELT_RedDiamond,
    }

    /// <summary>
    /// Values index silverCoinLotButtons and redDiamondLotButtons; ELT_Count sizes both arrays at
    /// two entries.
    /// </summary>
    public enum LotteryTimes
    {
        ELT_One,
        ELT_Ten,
        ELT_Count,
    }

    public CountDownTimer silverCoinTimer = null;
    public CountDownTimer redDiamondTimer = null;
    public GameObject freeTimeOverGo;
    public UILabel freeTimeOverLabel;
    public LotteryBroadcast broadCast;
    public GameObject lotteryResultTemplate = null;
    public UILabel firstRedDiamond10DrawLabel = null;//钻石抽取10次是否活动中
    //UI - labels
    public UILabel scTitleLabel;
    public UILabel rdTitleLabel;

    public UILabel scBuyTenGiftLabel;
    public UILabel rdBuyTenGiftLabel;
   
   
    public UILabel scBuyOneLabel;
    public UILabel scBuyTenLabel;
    public UILabel rdBuyOneLabel;
    public UILabel rdBuyTenLabel;
    public UILabel scGiftLabel;
    public UILabel rdGiftLabel;
    public UILabel scGiftLabelDown;
    public UILabel rdGiftLabelDown;

    /// <summary>
    /// Seconds left until the next free draw for each currency; the coroutines lower them each
    /// frame, and they are static so they outlive any menu instance.
    /// </summary>
    private static FloatCrypto silverCoinFreeLeftTime = new FloatCrypto();
    private static FloatCrypto redDiamondFreeLeftTime = new FloatCrypto();
    /// <summary>
    /// Starts at -1, so HasFreeSilverCoinNum is false and RebuildWidget shows no free-coin text
    /// until SetFreeSilverCoinNum is called.
    /// </summary>
    private static IntCrypto freeSilverCoinNum = new IntCrypto(-1);
    /// <summary>
    /// Cached free times kept apart from the live countdowns; they are written by
    /// CacheFreeLeftTime, zeroed by ClearCacheFreeLeftTime, and only read back through the
    /// properties below.
    /// </summary>
    private static IntCrypto silverCoinFreeLeftTimeCache = new IntCrypto(0);
    private static IntCrypto redDiamondFreeLeftTimeCache = new IntCrypto(0);
    public static bool inited = false;
    dwLotteryResult lotteryResult;
    public dwLotteryButton[] silverCoinLotButtons = new dwLotteryButton[(int)LotteryTimes.ELT_Count];
    public dwLotteryButton[] redDiamondLotButtons = new dwLotteryButton[(int)LotteryTimes.ELT_Count];
    public static Protocol.LotteryInfo LastLotteryInfo = null;
    /// <summary>
    /// Static lock checked by every buy handler; ShowResult clears it when there is no result to
    /// display.
    /// </summary>
    public static bool isLockLottery = false;
    /// <summary>
    /// While true, RebuildWidget leaves the result panel visible instead of hiding it.
    /// </summary>
    public bool isShowingResult = false;
    /// <summary>
    /// Car ids waiting to be shown; FlauntNewCar takes one id per call.
    /// </summary>
    Queue<uint> getCarList = new Queue<uint>();

    public static float SilverCoinFreeLeftTime
    {
        get { return silverCoinFreeLeftTime.Value; }
    }
    public static float RedDiamondFreeLeftTime
    {
        get { return redDiamondFreeLeftTime.Value; }
    }
    public static uint SilverCoinFreeLeftTimeCache
    {
        get { return (uint)silverCoinFreeLeftTimeCache.Value; }
    }
    public static uint RedDiamondFreeLeftTimeCache
    {
        get { return (uint)redDiamondFreeLeftTimeCache.Value; }
    }
    /// <summary>
    /// The byte parameter limits the stored count to 0..255, which replaces the initial -1.
    /// </summary>
    public static void SetFreeSilverCoinNum(byte _num)
    {
        freeSilverCoinNum.Value = _num;
    }
    public static bool HasFreeSilverCoinNum()
    {
        return freeSilverCoinNum.Value > 0;
    }
    public static void CacheFreeLeftTime(uint _scFreeLeftTime, uint _rdFreeLeftTime)
    {
        silverCoinFreeLeftTimeCache.Value = (int)_scFreeLeftTime;
        redDiamondFreeLeftTimeCache.Value = (int)_rdFreeLeftTime;
    }
    public static void ClearCacheFreeLeftTime()
    {
        silverCoinFreeLeftTimeCache.Value = 0;
        redDiamondFreeLeftTimeCache.Value = 0;
    }
    /// <summary>
    /// A new time is taken only once the current countdown has reached zero, so a running countdown
    /// is never restarted. For example, SetScFreeTime(300) at zero sets 300 and starts the
    /// coroutine, while a second call during that countdown does nothing. A value of zero stores
    /// zero and starts no coroutine.
    /// </summary>
    public static void SetScFreeTime(uint _scFreeLeftTime)
    {
        if(silverCoinFreeLeftTime.Value <= 0f)
        {
            silverCoinFreeLeftTime.Value = (int)_scFreeLeftTime;
            ssGame.Instance.StopCoroutine("OnScCountDownFinish");
            if(_scFreeLeftTime > 0)
            {
                ssGame.Instance.StartCoroutine(OnScCountDownFinish());
            }
        }
    }
    /// <summary>
    /// Same rule as SetScFreeTime, applied to the red diamond countdown.
    /// </summary>
    public static void SetRdFreeTime(uint _rdFreeLeftTime)
    {
        if(redDiamondFreeLeftTime.Value <= 0f)
        {
            redDiamondFreeLeftTime.Value = (int)_rdFreeLeftTime;
            ssGame.Instance.StopCoroutine("OnRdCountDownFinish");
            if(_rdFreeLeftTime > 0)
            {
                ssGame.Instance.StartCoroutine(OnRdCountDownFinish());
            }
        }
    }
    /// <summary>
    /// Subtracts frame time until the value is no longer positive; the last step can go below zero,
    /// so it is set to 0 before the menu is refreshed.
    /// </summary>
    static System.Collections.IEnumerator OnScCountDownFinish()
    {
        while (silverCoinFreeLeftTime.Value > 0f)
        {
            silverCoinFreeLeftTime.Value -= Time.deltaTime;
            yield return null;
        }
        silverCoinFreeLeftTime.Value = 0;
        OnCountDownFinish();
    }
    static System.Collections.IEnumerator OnRdCountDownFinish()
    {
        while (redDiamondFreeLeftTime.Value > 0f)
        {
            redDiamondFreeLeftTime.Value -= Time.deltaTime;
            yield return null;
        }
        redDiamondFreeLeftTime.Value = 0;
        OnCountDownFinish();
    }
    /// <summary>
    /// With no menu open, nothing is rebuilt here; the next RebuildWidget reads the static
    /// countdown values directly.
    /// </summary>
    static void OnCountDownFinish()
    {
        if(MenuComponent<dwMenuLottery>.HasInstance)
        {
            MenuComponent<dwMenuLottery>.Instance.RebuildWidget();
        }
    }

    /// <summary>
    /// Clears the broadcast text and sets the fixed localized labels once, before any rebuild.
    /// </summary>
    void Awake()
    {
        if(broadCast)
        {
            broadCast.ClearText();
        }
        InitLocalization();   
    }

    /// <summary>
    /// Links the result panel's done callback to the car display chain, but only if the panel
    /// already exists at this point.
    /// </summary>
    void Start()
    {
        if(lotteryResult)
        {
            lotteryResult.onResultDone = OnShowResultDone;
        }
    }

    public void ClearBroadCast()
    {
        if (broadCast)
        {
            broadCast.ClearMsg();
        }
    }
    //车队等级中有解锁ID为9的漂移配置且漂移功能未关闭
    public static bool Bopen () {
		for (uint i = 1; i <= ssPlayerInfo.dwCarTeamLv; i++) {
			SSRes.DriftExp res = dwCarTeamGradeData.GetDriftExpDataByLevel(i);
			if (res != null && res.bUnlockID == 9 && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_Drift)) {
				return true;
			}
		}
		return false;
	}
	
	
	public override void RebuildWidget()
    {
        //初始化UI
        //get infos.
        Protocol.LotteryInfo sc1 = ssLotteryData.GetDwLotteryInfo(Protocol.ENMLottery_Type.ENMLottery_Type_SilverSmall);
        Protocol.LotteryInfo sc10 = ssLotteryData.GetDwLotteryInfo(Protocol.ENMLottery_Type.ENMLottery_Type_SilverBig);

        Protocol.LotteryInfo rd1 = ssLotteryData.GetDwLotteryInfo(Protocol.ENMLottery_Type.ENMLottery_Type_DiamondSmall);
        Protocol.LotteryInfo rd10 = ssLotteryData.GetDwLotteryInfo(Protocol.ENMLottery_Type.ENMLottery_Type_DiamondBig);

        // The remaining time is rounded up to whole seconds, so 12.3 becomes 13 and the countdown
        // never shows 0 while time is still left.
        if (silverCoinLotButtons[(int)LotteryTimes.ELT_One] && sc1 != null)
        {
            //换算成秒
            int freeTime = 0;
            if(silverCoinFreeLeftTime.Value > 0)
            {
                freeTime = Mathf.CeilToInt(silverCoinFreeLeftTime.Value);
            }
            // Free text appears only when the countdown is over and the free count is positive; it
            // is formatted from that count and sc1.bSilverFreeNum.
            string freeDes = (freeTime > 0 || freeSilverCoinNum.Value <= 0) ? string.Empty : string.Format(Localization.instance.Get("dwLotteryFreeCoin"), freeSilverCoinNum.Value, sc1.bSilverFreeNum);
            silverCoinLotButtons[(int)LotteryTimes.ELT_One].Init((int)sc1.stLotteryDrawInfo.dwConsumeSilver, freeDes, 1000);

            if (silverCoinTimer)
            {
                if(freeTime > 0)
                {
                    silverCoinTimer.StartCountDown(freeTime);
                }
                else
                {
                    // With no countdown running, the timer object is hidden rather than started at
                    // zero.
                    silverCoinTimer.gameObject.SetActiveRecursively(false);
                }
            }
            if (freeTimeOverGo)
            {
                // Shown whenever no free silver draw is left, which includes the initial -1 state.
                freeTimeOverGo.SetActiveRecursively(!HasFreeSilverCoinNum());
            }
        }
        if (silverCoinLotButtons[(int)LotteryTimes.ELT_Ten] && sc10 != null)
        {
            // The ten-draw passes the server discount in the slot where the single draw passes
            // 1000.
            silverCoinLotButtons[(int)LotteryTimes.ELT_Ten].Init((int)sc10.stLotteryDrawInfo.dwConsumeSilver, string.Empty, (int)sc10.dwDiscount);
            if(scBuyTenGiftLabel)
            {
                bool openBuyTen = sc10.bSilverLotteryIsOpen > 0;
                scBuyTenGiftLabel.gameObject.SetActiveRecursively(openBuyTen);
            }
        }
        if (redDiamondLotButtons[(int)LotteryTimes.ELT_One] && rd1 != null)
        {
            //换算成秒
            int freeTime = 0;
            if(redDiamondFreeLeftTime.Value > 0)
            {
                freeTime = Mathf.CeilToInt(redDiamondFreeLeftTime.Value);
            }
            // Unlike the silver button, the free text here depends only on the countdown and not
            // on any remaining count.
            string freeDes = freeTime > 0 ? string.Empty : Localization.instance.Get("dwLotteryFreeDiamond");
            redDiamondLotButtons[(int)LotteryTimes.ELT_One].Init((int)rd1.stLotteryDrawInfo.dwConsumeRedDiamond, freeDes, 1000);
            if (redDiamondTimer)
            {
                if(freeTime > 0)
                {
                    redDiamondTimer.StartCountDown(freeTime);
                }
                else
                {
                    redDiamondTimer.gameObject.SetActiveRecursively(false);
                }
            }
        }
        if (redDiamondLotButtons[(int)LotteryTimes.ELT_Ten] && rd10 != null)
        {
            redDiamondLotButtons[(int)LotteryTimes.ELT_Ten].Init((int)rd10.stLotteryDrawInfo.dwConsumeRedDiamond, string.Empty, (int)rd10.dwDiscount);
            // The first-draw activity label is touched only when extra config exists; its parent
            // is shown according to the activity flag, and its text is decoded from UTF-8 bytes.
            if (firstRedDiamond10DrawLabel && rd10.bHasExtraLotteryCfg > 0)
            {
                firstRedDiamond10DrawLabel.transform.parent.gameObject.SetActiveRecursively(rd10.stExtraJewelLotteryCfg.bIsFirstLotteryActivityOpen > 0);
                firstRedDiamond10DrawLabel.text = StringUtility.UTF8BytesToString(ref rd10.stExtraJewelLotteryCfg.szFirstLotteryContent);
            }
            if (rdBuyTenGiftLabel)
            {
                bool openBuyTen = rd10.bRedDiamondLotteryIsOpen > 0;
                rdBuyTenGiftLabel.gameObject.SetActiveRecursively(openBuyTen);
            }
        }
        // The result panel is created only once, then parented to this menu with an identity local
        // transform so it sits at the menu's origin.
        if (lotteryResultTemplate && !lotteryResult)
        {
            GameObject goResult = Instantiate(lotteryResultTemplate) as GameObject;
            Transform goResultTrans = goResult.transform;
            goResultTrans.parent = transform;
            goResultTrans.localPosition = Vector3.zero;
            goResultTrans.localRotation = Quaternion.identity;
            goResultTrans.localScale = Vector3.one;
            lotteryResult = goResult.GetComponent<dwLotteryResult>();
        }
        // Each rebuild hides the panel unless a result is being shown.
        if (lotteryResult && !isShowingResult)
        {
            lotteryResult.Hide();
        }
        // Continues any queued car display, or releases a leftover car window when the queue is
        // empty.
        FlauntNewCar();
    }

    void InitLocalization()
    {
        if (scTitleLabel)
        {
            scTitleLabel.text = Localization.instance.Get("dwLotteryItemNameCoin");
        }
        if (rdTitleLabel)
        {
            rdTitleLabel.text = Localization.instance.Get("dwLotteryItemNameDiamond");
        }

        if (scBuyTenGiftLabel)
        {
            scBuyTenGiftLabel.text = Localization.instance.Get("dwLotteryBuyTenGiftCoin");
        }
        if (rdBuyTenGiftLabel)
        {
            rdBuyTenGiftLabel.text = Localization.instance.Get("dwLotteryBuyTenGiftDiamond");
        }
       

        if (scBuyOneLabel)
        {
            scBuyOneLabel.text = Localization.instance.Get("dwLotteryBuyOne");
        }
        if (scBuyTenLabel)
        {
            scBuyTenLabel.text = Localization.instance.Get("dwLotteryBuyTen");
        }
        if (rdBuyOneLabel)
        {
            rdBuyOneLabel.text = Localization.instance.Get("dwLotteryBuyOne");
        }
        if (rdBuyTenLabel)
        {
            rdBuyTenLabel.text = Localization.instance.Get("dwLotteryBuyTen");
        }
        if (scGiftLabel)
        {
            scGiftLabel.text = Localization.instance.Get("dwLotteryScGift");
        }
        if (rdGiftLabel)
        {
            rdGiftLabel.text = Localization.instance.Get("dwLotteryRdGift");
        }
        if (scGiftLabelDown)
        {
            scGiftLabelDown.text = Localization.instance.Get("dwLotteryScGiftDown");
        }
        if (rdGiftLabelDown)
        {
            rdGiftLabelDown.text = Localization.instance.Get("dwLotteryRdGiftDown");
        }
        if(freeTimeOverLabel)
        {
            freeTimeOverLabel.text = Localization.instance.Get("dwLotteryFreeTimeOver");
        }
    }

    public void OnSilverCoinBuyOne()
    {
        if (LastLotteryInfo == null && !isLockLottery)
        {
            Protocol.ENM_LOTTERY_CONSUMEVALUE tValue = Protocol.ENM_LOTTERY_CONSUMEVALUE.ENM_LOTTERY_CONSUMEVALUE_NORAML;
            // The free type is requested only when the countdown is over and free draws remain;
            // otherwise a normal paid draw is requested.
            if (silverCoinFreeLeftTime.Value <= 0 && freeSilverCoinNum.Value > 0)
            {
                tValue = Protocol.ENM_LOTTERY_CONSUMEVALUE.ENM_LOTTERY_CONSUMEVALUE_SILVER_FREE;
            }
            bool success = ssLotteryData.RequestDwLottery(Protocol.ENMLottery_Type.ENMLottery_Type_SilverSmall, tValue);
            // A false return from the request is treated as not enough silver, and the popup
            // offers the exchange page.
            if (!success)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinExchangePage, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
            }
        }
    }

    void OnSilverCoinBuyTen()
    {
        if (LastLotteryInfo == null && !isLockLottery)
        {
            bool success = ssLotteryData.RequestDwLottery(Protocol.ENMLottery_Type.ENMLottery_Type_SilverBig, Protocol.ENM_LOTTERY_CONSUMEVALUE.ENM_LOTTERY_CONSUMEVALUE_NORAML);
            if (!success)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinExchangePage, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
            }
        }
    }

    void GotoSilverCoinExchangePage()
    {
        // Records the lottery as the return state before switching to the silver exchange view.
        dwMenuSilverExchange.m_OldState = ViewGarage.UIState.DRIFTWORLD_LOTTERY;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SILVEREXCHANGE);
    }

    public void OnRedDiamondBuyOne()
    {
        if (LastLotteryInfo == null && !isLockLottery)
        {
            Protocol.ENM_LOTTERY_CONSUMEVALUE tValue = Protocol.ENM_LOTTERY_CONSUMEVALUE.ENM_LOTTERY_CONSUMEVALUE_NORAML;
            // A diamond draw is requested as free whenever its countdown is over, with no count
            // check.
            if(redDiamondFreeLeftTime.Value <= 0)
            {
                tValue = Protocol.ENM_LOTTERY_CONSUMEVALUE.ENM_LOTTERY_CONSUMEVALUE_DIAMOND_FREE;
            }
            bool success = ssLotteryData.RequestDwLottery(Protocol.ENMLottery_Type.ENMLottery_Type_DiamondSmall, tValue);
            if (!success)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoBuyThoryPage, null, Localization.instance.Get("dwCommonNotEnoughRedDiamond"));
            }
        }
    }

    public void OnRedDiamondBuyTen()
    {
        if (LastLotteryInfo == null && !isLockLottery)
        {
            bool success = ssLotteryData.RequestDwLottery(Protocol.ENMLottery_Type.ENMLottery_Type_DiamondBig, Protocol.ENM_LOTTERY_CONSUMEVALUE.ENM_LOTTERY_CONSUMEVALUE_NORAML);
            if (!success)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoBuyThoryPage, null, Localization.instance.Get("dwCommonNotEnoughRedDiamond"));
            }
        }
    }

    void GotoBuyThoryPage()
    {
        // Opens the gold shop and sends it the SelectThory message.
        dwMenuShopGold goldShop = dwMenuShopGold.Create();
        goldShop.SendMessage("SelectThory");
    }

    public void ShowResult(byte _awardNum, Protocol.AwardInfo[] _awardArray, Protocol.AwardInfo _giftAward, ushort _highRankCondition)
    {
        // The panel is shown only if it exists and at least one award was given; otherwise the
        // lock is released so new draws can be requested.
        if (lotteryResult && _awardNum > 0)
        {
            isShowingResult = true;
            lotteryResult.Show(_awardNum, _awardArray,_giftAward,LastLotteryInfo,_highRankCondition);
        }
        else
        {
            isLockLottery = false;
        }
    }

    public void PushBroadcastMsg(int iLoop, string strMsg)
    {
        if (broadCast)
        {
            broadCast.PushMsg(iLoop, strMsg);
        }
    }

    /// <summary>
    /// A null list leaves the queue untouched. Otherwise it replaces any pending ids and starts the
    /// display chain.
    /// </summary>
    void OnShowResultDone(List<uint> _getCarList)
    {
        if (_getCarList != null)
        {
            getCarList.Clear();
            for (int i = 0, iMax = _getCarList.Count; i < iMax; i++)
            {
                getCarList.Enqueue(_getCarList[i]);
            }
            FlauntNewCar();
        }
    }

    /// <summary>
    /// Each call shows one car. It reuses an open result window or creates one with FlauntNewCar as
    /// its callback, so that callback can show the next queued id. For a queue of [5, 8], the first
    /// call shows 5, the next call shows 8 in the same window, and a third call finds the queue
    /// empty and clears and releases the window.
    /// </summary>
    void FlauntNewCar()
    {
        //获得新车展示
        if (getCarList.Count > 0)
        {
            uint carId = getCarList.Dequeue();
            if (dwMenuExchangeCarResult.m_Instance)
            {
                dwMenuExchangeCarResult.m_Instance.ShowInfo(carId);
            }
            else
            {
                dwMenuExchangeCarResult.Create(carId, false, FlauntNewCar, null);
            }
        }
        else
        {
            if (dwMenuExchangeCarResult.m_Instance)
            {
                // The callback is cleared before release so that it cannot call back into this
                // chain again.
                dwMenuExchangeCarResult.m_Instance.ClearCallBack();
                dwMenuExchangeCarResult.ReleaseObject();
            }
        }
    }
}
