/*
 * Runs the shop's random-item slot. CreateRandomItem instantiates the slot prefab once and caches
 * its child objects; RefreshItem and OnBuyOK read the player's current random item, turn it into a
 * localized description and a car or racer preview, and write them into those cached objects.
 * OnBuyOK also replays the purchase effect and shows the detail after m_fShowDetailTime seconds.
 * CreateRandomItem must run first: RefreshItem returns early without it, while OnBuyOK and
 * ShowDetail use the cached references directly.
 */
using UnityEngine;
using Protocol;

public class ItemShopRandomProc : MonoBehaviour
{

    private int itemID; //车辆、赛手的ID
    public float m_fShowDetailTime = 0.5f; //购买后延时弹出信息
    /// <summary>
    /// Replaced by the prefab's effect child in CreateRandomItem.
    /// </summary>
    public GameObject m_objBuyEff = null; //抽奖特效对象
    private GameObject m_objRandItem = null; //抽奖随机项对象
    private UILabel m_lbDetail = null; //当前项详细文字
    private string m_strShowDetail = null; //需要披露的内容
    private GameObject m_objBackImg = null; //图标背景
    private GameObject m_objDefaultDesc = null; //默认提示
    private GameObject m_carContent;//抽奖车辆
    private GameObject m_Car;       //车辆父对象
    private GameObject m_racerContent;//抽奖赛手
    private GameObject m_Racer;       //赛手父对象
	
	//默认给个无效的类型，用来区分背包是不是被重置过
	private ENMBUFFERTYPE m_bufferType = (ENMBUFFERTYPE)(-1);

	void OnBuyRandom()
	{
		bool isEnough = true;

		if(isEnough)
		{
			ssPlayerInfo.Instance.RequestGetRandomItem();
		}
	}
	
    /// <summary>
    /// Maps a buffer subtype to its localized format filled with iPara; unmatched IDs keep the
    /// default description. Nitro and magnitude values are divided by 1000 with integer division,
    /// so 2500 shows as 2; for vehicles iPara is the vehicle ID, giving a level letter and name,
    /// and for racers it is the racer ID.
    /// </summary>
    string _GetRandItemDesc(uint randItemID, int iPara)
    {
        Localization lac = Localization.instance;
        string randItemDesc = lac.Get("RandItem_DefautDesc");
        switch(randItemID)
        {
        case DefineConst.ITEM_SUB_TYPE_BUFFER_GOLD_BONUS:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_GOLD_BONUS"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_CHECK_POINT_SCORE_BONUS:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_CHECK_POINT_SCORE_BONUS"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_MASS_ENLARGER:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_MASS_ENLARGER"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_EXP_BONUS:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_EXP_BONUS"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_SUPER_NITRO:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_SUPER_NITRO"), iPara/1000);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_EFFICIENT_GAS:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_EFFICIENT_GAS"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_RADAR:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_RADAR"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_EMERGENT_GAS:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_EMERGENT_GAS"), iPara);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_MAGNITUDE:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_MAGNITUDE"), iPara / 1000);
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_VEHICLE:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_VEHICLE"), GetVehicleLevel(iPara), ssPlayerProfile.Instance.GetVehicleName((uint)iPara));
        }
        break;
        case DefineConst.ITEM_SUB_TYPE_BUFFER_RACER:
        {
            randItemDesc = string.Format(lac.Get("RandItemV2_RACER"), ssUtil.GetRacerName(iPara));
        }
        break;
        }
        return randItemDesc;
    }

    string GetVehicleLevel(int vehidleID)
    {
        // The level comes from the last decimal digit: 0 is C, 1 is B, 2 is A, anything else S; ID
        // 10032 ends in 2 and gives A.
        int modeTeam = vehidleID%10;
        string strLevel = string.Empty;
        switch(modeTeam)
        {
        case 0:
            strLevel = "C";
            break;
        case 1:
            strLevel = "B";
            break;
        case 2:
            strLevel = "A";
            break;
        default:
            strLevel = "S";
            break;
        }
        return strLevel;
    }

    public void OnBuyOK()
    {
        PlayBuyRandItemEff();
        uint randItemID = 0;
        int randItemPara = 0;
        ssPlayerInfo.Instance.GetPlayerRandItem(ref randItemID, ref randItemPara);

        m_strShowDetail = _GetRandItemDesc(randItemID, randItemPara);
		
		// The item ID doubles as the buffer type, which SetBuffer compares against the vehicle and
		// racer values.
		m_bufferType = (ENMBUFFERTYPE)randItemID;
		itemID = randItemPara;
        // Invoke finds ShowDetail by name, so renaming that method stops the delayed display
        // without a compile error.
        Invoke("ShowDetail", m_fShowDetailTime);
    }

    /// <summary>
    /// Activating a parent with SetActiveRecursively also activates the content child hidden in
    /// CreateRandomItem. Vehicles use their ID as sprite name, racers get QuickRacer plus the ID,
    /// e.g. QuickRacer7; any other type hides both.
    /// </summary>
    private void SetBuffer()
    {
		if(m_bufferType == ENMBUFFERTYPE.ENMBUFFERTYPE_VEHICLE)
        {
            m_Car.SetActiveRecursively(true);
            m_carContent.GetComponent<UISprite>().spriteName = itemID.ToString();
            m_Racer.SetActiveRecursively(false);
        }
		else if(m_bufferType == ENMBUFFERTYPE.ENMBUFFERTYPE_RACER)
        {
            m_Car.SetActiveRecursively(false);
            m_Racer.SetActiveRecursively(true);
            m_racerContent.GetComponent<UISprite>().spriteName = "QuickRacer" + itemID;
        }
        else
        {
            m_Car.SetActiveRecursively(false);
            m_Racer.SetActiveRecursively(false);
        }
    }

    private void ShowDetail()
    {
        _ShowBackImg(true);
        _ShowDefaultDesc(false);
        _SetDetailStr(m_strShowDetail);
        SetBuffer();
    }

    private void PlayBuyRandItemEff()
    {
        // Turning it off before on restarts the effect even when it is already showing.
        m_objBuyEff.SetActiveRecursively(false);
        m_objBuyEff.SetActiveRecursively(true);
    }

    public GameObject CreateRandomItem()
    {
        // Later calls return the cached instance, so the child lookups below run once.
        if (m_objRandItem != null)
        {
            return m_objRandItem;
        }
        //Instantiate item
        GameObject itemObject = Instantiate(Resources.Load("UI/Belrilio/ItemShopRandom")) as GameObject;
        m_objRandItem = itemObject;
        itemObject.name = "-1000"; //the one can't be sorted(used for current clicked item)..

        m_lbDetail = itemObject.transform.FindChild("Detail").GetComponent<UILabel>();
        m_objBuyEff = itemObject.transform.FindChild("UIshangpin-s").gameObject;
        m_objBackImg = itemObject.transform.FindChild("SlicedSprite (RacerUpgradeProgress barBG)").gameObject;
        m_objDefaultDesc = itemObject.transform.FindChild("Detail_Default").gameObject;

        //RandBuffer
        m_Car = itemObject.transform.FindChild("Car").gameObject;
        m_carContent = m_Car.transform.FindChild("carContent").gameObject;
        m_Racer = itemObject.transform.FindChild("Racer").gameObject;
        m_carContent = m_Car.transform.FindChild("carContent").gameObject;
        // Preview contents start hidden; the recursive activation of the parent in SetBuffer shows
        // them.
        m_carContent.SetActiveRecursively(false);
        m_racerContent = m_Racer.transform.FindChild("portraitContent").gameObject;
        m_racerContent.SetActiveRecursively(false);

        return itemObject;
    }

    public void RefreshItem()
    {
        uint randItemID = 0;
        int randItemPara = 0;
        ssPlayerInfo.Instance.GetPlayerRandItem(ref randItemID, ref randItemPara);

        GameObject itemObject = m_objRandItem;
        if (itemObject == null)
        {
            return;
        }
        // The currency icon and price are fixed text here, not read from data.
        itemObject.transform.FindChild("TypeIcon").GetComponent<UISprite>().spriteName = "Gold";
        itemObject.transform.FindChild("Cost").GetComponent<UILabel>().text = "300";

        // randItemID is unsigned, so this is the zero case. That branch leaves m_bufferType
        // unchanged, so the visibility block below uses the last item read, or the initial -1,
        // which hides both previews.
        if (randItemID <= 0) //背包中无道具
        {
            _ShowBackImg(false);
            _ShowDefaultDesc(true);
            _SetDetailStr(string.Empty);
        }
        else
        {
            m_strShowDetail = _GetRandItemDesc(randItemID, randItemPara);
			
			m_bufferType = (ENMBUFFERTYPE)randItemID;
            itemID = randItemPara;
            ShowDetail();
        }
        // The purchase effect is hidden on every refresh; PlayBuyRandItemEff turns it back on.
        m_objBuyEff.SetActiveRecursively(false);

		// Repeats the visibility choice from SetBuffer without touching sprite names.
		if(m_bufferType == ENMBUFFERTYPE.ENMBUFFERTYPE_VEHICLE)
        {
            m_Car.SetActiveRecursively(true);
            m_Racer.SetActiveRecursively(false);
        }
		else if(m_bufferType == ENMBUFFERTYPE.ENMBUFFERTYPE_RACER)
        {
            m_Car.SetActiveRecursively(false);
            m_Racer.SetActiveRecursively(true);
        }
        else
        {
            m_Car.SetActiveRecursively(false);
            m_Racer.SetActiveRecursively(false);
        }
    }

    //显示背景
    void _ShowBackImg(bool bShow)
    {
        m_objBackImg.SetActiveRecursively(bShow);
    }

    //显示默认内容
    void _ShowDefaultDesc(bool bShow)
    {
        m_objDefaultDesc.SetActiveRecursively(bShow);
    }

    void _SetDetailStr(string strDetail)
    {
        m_lbDetail.text = strDetail;
    }
}
