/*
 * Shows the outcome of a lottery draw: a single gift item, one drawn item or a grid of up to ten,
 * plus the cost and discount of drawing again. Show caches the awards, the draw info and a
 * high-rank bitmask, then runs either ShowGift or ShowResult, which activate the matching panel,
 * play its animation, build items through InitItem and fill the repurchase labels through
 * InitResult. Repurchase and ResultDone both do nothing while a show animation is still playing.
 * ResultDone applies cached free-draw times, hides the panel and hands the newly won car ids to
 * onResultDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class dwLotteryResult : MonoBehaviour
{
	/// <summary>
	/// Cap on item slots in a multi draw; also the count written into the multi-draw text and the
	/// number of reveal sounds PlayTenItemSfx plays.
	/// </summary>
	const int			ten			= 10;
	
	public GameObject	giftGo;
	public GameObject	resultGo;
	public GameObject	itemTemplate;
	public GameObject	oneItemParentGo;
	public GameObject	tenItemsParentGo;
	public Transform	oneItemParent;
	/// <summary>
	/// One parent per slot, indexed by award position; ShowItemTen reads indexes 0 up to the number
	/// of awards shown, so all ten are expected to be assigned.
	/// </summary>
	public Transform[]	tenItemsParents		= new Transform[ten];
	public UILabel		repurchaseLabel;
	public UILabel		costLabel;
	public UISprite		costSprite;
	public UILabel		discountLabel;
	public GameObject	discountGo;
	public UILabel		mustGetLabel;
	public Animation	showOneAnim;
	public Animation	showTenAnim;

	dwItem				oneItem;
	/// <summary>
	/// Slots start empty; InitItem creates each item on first use and reuses it on later draws.
	/// </summary>
	dwItem[]			tenItems			= new dwItem[ten];

	/// <summary>
	/// Ids of won cars that were not yet in the bag; refilled on each Show and passed to
	/// onResultDone.
	/// </summary>
	List<uint>			getCarList			= new List<uint>();
	LotteryInfo			lastLotteryInfo;

	int					cachedAwardNum;
	AwardInfo[]			cachedAwardArray;
	/// <summary>
	/// Bit i marks award i as high rank; it is reset to 0 once ShowResult has run.
	/// </summary>
	ushort				highRankCondition;

	dwCarTips			itemTips;
	public OnResultDone	onResultDone;

	public delegate void OnResultDone(List<uint> _getCarList);

	// Init
	public void Show(byte _awardNum, AwardInfo[] _awardArray, AwardInfo _giftAward, LotteryInfo _lastLotteryInfo, ushort _highRankCondition)
	{
		// Clearing getCarList here means a receiver still holding the list from the last draw sees
		// it emptied.
		gameObject.SetActiveRecursively(true);

		lastLotteryInfo		= _lastLotteryInfo;

		cachedAwardNum		= _awardNum;
		cachedAwardArray	= _awardArray;
		highRankCondition	= _highRankCondition;

		getCarList.Clear();

		if(_giftAward != null)
	   	{
			ShowGift(_giftAward);
		}
		else
		{
			ShowResult();
		}

		if(MenuComponent<dwMenuSideBoard>.HasInstance)
		{
			MenuComponent<dwMenuSideBoard>.Instance.Visable(false);
		}
	}

	/// <summary>
	/// Creates the slot item if needed, fills it from the award and records a car award whose id is
	/// not yet in the bag; a null award leaves the slot untouched.
	/// </summary>
	void InitItem(int _index, ref dwItem _item, Transform _parent, AwardInfo _info, bool _needHighRank)
	{
	    if (_info != null)
		{
			if (!_item)
			{
				_item = CreateItem(_parent);
			}

			if (_item)
			{
				// Example: a highRankCondition of 5 (binary 101) marks the items at index 0 and 2
				// as high rank; when _needHighRank is false the flag is 0 and nothing is marked.
				int highRankFlag = (_needHighRank) ? (1 << _index) : 0;
	    		SSRes.THINGTYPE thingType = _item.InitItem(_info, 0, false, (highRankCondition & highRankFlag) > 0);
		
				if(thingType == SSRes.THINGTYPE.THINGTYPE_FANGCHE)
				{
					_item.RefreshLevel(1);

					uint carId = _info.stContent.stItemValue.dwItemID;
					if(!dwPlayerDriftCarMgr.IsCarInBag(carId))
					{
						getCarList.Add(carId);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns null when no template is set, and InitItem then skips the slot.
	/// </summary>
	dwItem CreateItem(Transform _parent)
	{
		if(itemTemplate)
		{
			GameObject			go		= Object.Instantiate(itemTemplate) as GameObject;
			Transform			tran	= go.transform;
			tran.parent					= _parent;
			tran.localPosition			= Vector3.zero;
			tran.localRotation			= Quaternion.identity;
			tran.localScale				= Vector3.one;

			UIButtonMessage	buttonMsg	= go.GetComponent<UIButtonMessage>();
			// Button clicks on the item are sent to this object rather than to the item.
			buttonMsg.target			= gameObject;

			return (tran.GetComponent<dwItem>());
		}	
		return (null);
	}

	// event
	public void Hide()
	{
		// After this, SetNextFreeTime and InitResult find no draw info, so callers that need it
		// must run before Hide.
		lastLotteryInfo = null;

		gameObject.SetActiveRecursively(false);

		if(MenuComponent<dwMenuSideBoard>.HasInstance)
		{
			MenuComponent<dwMenuSideBoard>.Instance.Visable(true);
		}
	}

	void ShowGift(AwardInfo _award)
	{
		if(giftGo)
		{
			giftGo.SetActiveRecursively(true);
		}

		if(resultGo)
		{
			resultGo.SetActiveRecursively(false);
		}

		// A gift is shown without a high-rank mark, whatever the bitmask holds.
		ShowItemOne(_award, false);
	}

	// show
	void ShowResult()
	{
		// 等待动画播完
		if(showOneAnim && showOneAnim.isPlaying)
		{
			// This return skips the clearing below, so the cached awards stay and a later call can
			// still show them.
			return;
		}

		if(cachedAwardNum > 0 && cachedAwardArray != null)
		{
			if(giftGo)
			{
				giftGo.SetActiveRecursively(false);
			}

			if(resultGo)
			{
				resultGo.SetActiveRecursively(true);
			}

			if(cachedAwardNum == 1)
			{
				// A single award uses index 0, so only bit 0 of the bitmask can mark it.
				ShowItemOne(cachedAwardArray[0], true);
			}
			else
			{
				ShowItemTen(cachedAwardNum, cachedAwardArray);
			}

			// Runs only when awards were shown; if nothing was cached the repurchase labels keep
			// their old text.
			InitResult();
		}

		// Clearing the cache makes a second call a no-op until Show caches new awards.
		cachedAwardNum		= 0;
		cachedAwardArray	= null;
		highRankCondition	= 0;
	}

	void ShowItemOne(AwardInfo _award, bool _needHighRank)
	{
		if(oneItemParentGo)
		{
			oneItemParentGo.SetActiveRecursively(true);
		}

		if(tenItemsParentGo)
		{
			tenItemsParentGo.SetActiveRecursively(false);
		}

		if(showOneAnim)
		{
			showOneAnim.Play();
		}

		InitItem(0, ref oneItem, oneItemParent, _award, _needHighRank);

		// sound
		if(ssAudioManager.Instance != null)
		{
			ssAudioManager.Instance.playEffect(SoundEffectType.EffectPlay, Vector3.zero, false);
		}

		StartCoroutine(PlayOneItemSfx());
	}

	IEnumerator PlayOneItemSfx()
	{
		// Delays the reveal sound by 1.23 seconds after the draw effect.
		yield return new WaitForSeconds(1.23f);

		// sound
		if(ssAudioManager.Instance != null)
		{
			ssAudioManager.Instance.playEffect(SoundEffectType.PropsDisplay, Vector3.zero, false);
		}
	}

	void ShowItemTen(int _awardNum, AwardInfo[] _awardArray)
	{
		if(oneItemParentGo)
		{
			oneItemParentGo.SetActiveRecursively(false);
		}

		if(tenItemsParentGo)
		{
			tenItemsParentGo.SetActiveRecursively(true);
		}

		if(showTenAnim)
		{
			showTenAnim.Play();
		}

		// Example: 12 awards give roll 10 and only the first ten are shown; 3 awards fill slots 0
		// to 2 only.
		int	roll	= Mathf.Min(ten, _awardNum);
		for(int i = 0; i < roll; ++i)
		{
			InitItem(i, ref tenItems[i], tenItemsParents[i], _awardArray[i], true);
		}

		// sound
		if(ssAudioManager.Instance != null)
		{
			ssAudioManager.Instance.playEffect(SoundEffectType.EffectPlay, Vector3.zero, false);
		}

		StartCoroutine(PlayTenItemSfx());
	}

	IEnumerator PlayTenItemSfx()
	{
		yield return new WaitForSeconds(0.7f);

		// Plays ten reveal sounds 0.132 seconds apart after a 0.7 second wait, whatever the number
		// of awards, ending about 2.02 seconds after the start.
		for(int i = 0; i < ten; ++i)
		{
			// sound
			if(ssAudioManager.Instance != null)
			{
				ssAudioManager.Instance.playEffect(SoundEffectType.PropsDisplay, Vector3.zero, false);
			}

			yield return new WaitForSeconds(0.132f);
		}
	}

	// Result
	void Repurchase()
	{
		// The lottery lock is released before the animation checks, so it is released even when
		// the click is ignored.
		dwMenuLottery.isLockLottery = false;

		// 等待动画播完
		if(showOneAnim && showOneAnim.isPlaying)
		{
			return;
		}

		// 等待动画播完
		if(showTenAnim && showTenAnim.isPlaying)
		{
			return;
		}

		if(lastLotteryInfo != null)
		{
			// Only isUseCoin decides which shop the popup below offers; the four known types
			// differ only in currency.
			bool	isVaild		= true;
			bool	isUseCoin	= true;
			switch(lastLotteryInfo.bType)
			{
				case (byte)ENMLottery_Type.ENMLottery_Silver_One :
				{
					isUseCoin = true;
					break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_RedDiamond_One :
				{
					isUseCoin = false;
					break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_Silver_Multi :
				{
					isUseCoin = true;
					break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_RedDiamond_Multi :
				{
					isUseCoin = false;
					break;
				}

				default :
				{
					isVaild = false;
					ssLogger.LogError("unknow lottery type " + lastLotteryInfo.bType);
				   	break;
				}
			}

			if(isVaild)
			{
				// When the request returns false, a popup whose OK opens the shop for the currency
				// of the last draw is shown.
				if(!ssLotteryData.RequestDwLottery((ENMLottery_Type)lastLotteryInfo.bType, 0))
				{
					if(isUseCoin)
					{
						MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinShop, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
					}
					else
					{
						MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoRedDiamondShop, null, Localization.instance.Get("dwCommonNotEnoughRedDiamond"));
					}
				}
			}
		}
	}

	void GotoSilverCoinShop()
	{
		// Free-draw times are applied before leaving for a shop, as in ResultDone.
		SetNextFreeTime();

		if(MenuComponent<dwMenuLottery>.HasInstance)
		{
			MenuComponent<dwMenuLottery>.Instance.isShowingResult = false;
		}

		// The lottery state is stored in m_OldState before the UI state is switched.
		dwMenuSilverExchange.m_OldState = ViewGarage.UIState.DRIFTWORLD_LOTTERY;
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SILVEREXCHANGE);

	}

	void GotoRedDiamondShop()
	{
		SetNextFreeTime();

		if(MenuComponent<dwMenuLottery>.HasInstance)
		{
			MenuComponent<dwMenuLottery>.Instance.isShowingResult = false;
		}

		dwMenuShopGold	menuShop = dwMenuShopGold.Create();
		menuShop.SendMessage("SelectThory");
	}

	void ResultDone()
	{
		dwMenuLottery.isLockLottery = false;

		// 等待动画播完
		if(showOneAnim && showOneAnim.isPlaying)
		{
			return;
		}

		// 等待动画播完
		if(showTenAnim && showTenAnim.isPlaying)
		{
			return;
		}

		// Must run before Hide, which nulls lastLotteryInfo that SetNextFreeTime reads.
		SetNextFreeTime();

		if(MenuComponent<dwMenuLottery>.HasInstance)
		{
			MenuComponent<dwMenuLottery>.Instance.isShowingResult = false;
			MenuComponent<dwMenuLottery>.Instance.RebuildWidget();
		}

		Hide();

		if(onResultDone != null)
		{
			// Called after Hide, with the same list instance that Show clears on the next draw.
			onResultDone(getCarList);
		}
	}

	void SetNextFreeTime()
	{
		// Only single draws apply a cached free time, and only when it is above 0.
		if(lastLotteryInfo != null)
		{
			switch(lastLotteryInfo.bType)
			{
				case (byte)ENMLottery_Type.ENMLottery_Silver_One :
				{
					if(dwMenuLottery.SilverCoinFreeLeftTimeCache > 0)
					{
						dwMenuLottery.SetScFreeTime(dwMenuLottery.SilverCoinFreeLeftTimeCache);
					}
				   	break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_RedDiamond_One :
				{
					if(dwMenuLottery.RedDiamondFreeLeftTimeCache > 0)
					{
						dwMenuLottery.SetRdFreeTime(dwMenuLottery.RedDiamondFreeLeftTimeCache);
					}
				   	break;
				}
				
				default :
				{
				   	break;
				}
			}
		}
		// The cache is cleared in every case, including multi draws and a null draw info.
		dwMenuLottery.ClearCacheFreeLeftTime();
	}

	/// <summary>
	/// Fills the repurchase, cost, discount and must-get labels for the last draw type; an unknown
	/// type logs an error and leaves all labels unchanged.
	/// </summary>
	void InitResult()
	{
		if(lastLotteryInfo != null)
		{
			string	repurchaseStr	= string.Empty;
			switch(lastLotteryInfo.bType)
			{
				case (byte)ENMLottery_Type.ENMLottery_Silver_One :
				{
					repurchaseStr			= Localization.instance.Get("dwLotteryRepurchaseOne");

					if(costLabel)
					{
						costLabel.text		= lastLotteryInfo.stLotteryDrawInfo.dwConsumeSilver.ToString();
					}

					if(costSprite)
					{
						costSprite.spriteName = "10000105";
					}

					if(discountGo)
					{
						discountGo.SetActiveRecursively(false);
					}

					if(mustGetLabel)
					{
						mustGetLabel.text	= string.Format(Localization.instance.Get("dwLotteryCoinBuySuccess"), 1);
					}
					break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_RedDiamond_One :
				{
					repurchaseStr			= Localization.instance.Get("dwLotteryRepurchaseOne");

					if(costLabel)
					{
						costLabel.text		= lastLotteryInfo.stLotteryDrawInfo.dwConsumeRedDiamond.ToString();
					}

					if(costSprite)
					{
						costSprite.spriteName = "10000104";
					}

					if(discountGo)
					{
						discountGo.SetActiveRecursively(false);
					}

					if(mustGetLabel)
					{
						mustGetLabel.text	= string.Format(Localization.instance.Get("dwLotteryDiamondBuySuccess"), 1);
					}
					break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_Silver_Multi :
				{
					repurchaseStr			= Localization.instance.Get("dwLotteryRepurchaseTen");

					// Example: a consume of 100 and a discount of 900 give floor(100 * 900 *
					// 0.001) = 90.
					int	cost				= Mathf.FloorToInt((lastLotteryInfo.stLotteryDrawInfo.dwConsumeSilver * lastLotteryInfo.dwDiscount) * 0.001f);

					if(costLabel)
					{
						costLabel.text		= cost.ToString();
					}
					
					if(costSprite)
					{
						costSprite.spriteName = "10000105";
					}

					if(discountLabel)
					{
						// The same discount value is scaled by 0.01 for display, so 900 shows as
						// 9.
						discountLabel.text	= ((float)lastLotteryInfo.dwDiscount * 0.01f).ToString();
					}

					if(discountGo)
					{
						discountGo.SetActiveRecursively(true);
					}

					if(mustGetLabel)
					{
						mustGetLabel.text	= string.Format(Localization.instance.Get("dwLotteryCoinBuySuccess"), ten);
					}
					break;
				}
				
				case (byte)ENMLottery_Type.ENMLottery_RedDiamond_Multi :
				{
					repurchaseStr			= Localization.instance.Get("dwLotteryRepurchaseTen");

					int	cost				= Mathf.FloorToInt((lastLotteryInfo.stLotteryDrawInfo.dwConsumeRedDiamond * lastLotteryInfo.dwDiscount) * 0.001f);

					if(costLabel)
					{
						costLabel.text		= cost.ToString();
					}
					
					if(costSprite)
					{
						costSprite.spriteName = "10000104";
					}

					if(discountLabel)
					{
						discountLabel.text	= ((float)lastLotteryInfo.dwDiscount * 0.01f).ToString();
					}

					if(discountGo)
					{
						discountGo.SetActiveRecursively(true);
					}

					if(mustGetLabel)
					{
						mustGetLabel.text	= string.Format(Localization.instance.Get("dwLotteryDiamondBuySuccess"), ten);
					}
					break;
				}
				
				default :
				{
					ssLogger.LogError("unknow lottery type " + lastLotteryInfo.bType);
				   	// Returning here skips setting the repurchase label below.
				   	return;
				}
			}

			if(repurchaseLabel)
			{
				repurchaseLabel.text = repurchaseStr;
			}
		}
	}

	void OnClickItem(GameObject _sender)
	{
		if(_sender)
		{
			// The tips panel is loaded once on first click, placed under Center/ItemTipsParent and
			// reused for later clicks.
			if(!itemTips)
			{
				GameObject	tipsTemplate	= Resources.Load("UI/DriftWorld/dwCarTips") as GameObject;
				GameObject	go				= Object.Instantiate(tipsTemplate) as GameObject;
				if(go)
				{
					itemTips				= go.GetComponent<dwCarTips>();	
				}

				if(!itemTips)
				{
					ssLogger.LogError("can not find dwCarTips");
					// If loading or the dwCarTips component fails, an error is logged and the
					// click does nothing.
					return;
				}

				Transform tran				= itemTips.transform;
				tran.parent					= transform.Find("Center/ItemTipsParent");
				tran.localPosition			= Vector3.zero;
				tran.localScale				= Vector3.one;
			}

			dwItem item						= _sender.GetComponent<dwItem>();
			if(item)
			{
				// Clicks on objects without a dwItem still create the tips panel but do not
				// refresh it.
				itemTips.Init(item.itemProperty.itemID, item.itemProperty.itemType, item.itemProperty.level);
			}
		}
	}

	void OnDestory()
	{
		// Destroys the tips panel if one was created.
		if(itemTips)
		{
			Object.Destroy(itemTips.gameObject);
		}
	}
}
