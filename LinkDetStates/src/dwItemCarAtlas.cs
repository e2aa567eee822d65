/*
 * Fills one cell of a car collection view, for either an owned car or a car not yet owned. Init
 * stores the instance ID, the model ID and ownership, then refreshes the car icon, the red-point
 * and arrow hints, and the part tips. For an owned car, the icon, level, quality and parts come
 * from the player's car manager by instance ID. For a car not owned, the icon uses the model ID
 * and a chip progress bar shows how close the car is to exchange. m_goCar, and the m_goItem
 * template for part cells, must carry a dwItem component for these cells to be filled.
 */
using UnityEngine;
using System;
using Protocol;
using SSRes;

public class dwItemCarAtlas : MonoBehaviour
{
    public GameObject       m_goCarHave;                        //拥有车的时候显示
    public GameObject       m_goCarNoHave;                      //没有车的时候显示

    public UISprite         m_spriteCarType;                    //车子的类型图片

    public UIFilledSprite   m_CarChipProgress;                  //碎片进度
    public UILabel          m_labelCarChipCount;                //碎片个数

    public GameObject       m_goRedPoint;                       //可升级红点
    public GameObject       m_goArrowUp;                        //graphic可以升级
    [HideInInspector]
    public UInt64           m_carInstanceID;                    //车子的ID
    public uint             m_carItemID;                        //车子的模型ID
    public bool             m_bHaveThisCar  = false;            //是否拥有这个车子，没拥有的话，ChipProgress显示，拥有的话，走下面的流程
    public GameObject[]     m_arrayUpgradeTip;
    public GameObject[]     m_arrayReformTip;
    public GameObject       m_goCanExchangeEffect;

    public GameObject       m_goCar;
    public GameObject       m_goItem;
    public GameObject[]     m_goPartAttachPoints;
    public void Init(UInt64 _carInstanceID, uint _carItemID, bool bHaveThisCar)
    {
        m_carInstanceID                     = _carInstanceID;
        m_carItemID                         = _carItemID;
        m_bHaveThisCar                      = bHaveThisCar;

        // The exchange effect is reset here, and only RefreshChipInfo turns it back on.
        m_goCanExchangeEffect.SetActiveRecursively(false);

        RefreshCarInfo();
        RefreshRedPoints();
        RefreshPartUpgradeTip();
    }

    /// <summary>
    /// 刷新车子的信息
    /// </summary>
    void RefreshCarInfo()
    {
        // When m_goCar has no dwItem, neither the owned nor the not-owned layout is switched on or
        // off.
        dwItem carItem                      = m_goCar.GetComponent<dwItem>();
        if (null != carItem)
        {
            if (m_bHaveThisCar)
            {
                m_goCarHave.SetActiveRecursively(true);
                m_goCarNoHave.SetActiveRecursively(false);

                DriftCarInfo driftCarInfo   = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_carInstanceID);
                if (null != driftCarInfo)
                {
                    // An owned car uses its real level and quality, with the name shown and
                    // texture mode.
                    carItem.InitItem(driftCarInfo.dwCarID, THINGTYPE.THING_CARTYPE, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(m_carInstanceID),
                        false, 
                        driftCarInfo.bCarQuality, 
                        false, 
                        false, 
                        true, 
                        false);

                    RefreshCarType(driftCarInfo.dwCarID);
                    // Part cells are created only for owned cars that the manager returns info
                    // for.
                    RefreshPartsInfo();                                                                 //只有在Have Car的情况下才会显示的信息
                }
            }
            else
            {
                m_goCarHave.SetActiveRecursively(false);
                m_goCarNoHave.SetActiveRecursively(true);

                // A car not owned is shown at a fixed level 1 and quality 1 instead of player
                // data.
                carItem.InitItem(m_carItemID, THINGTYPE.THING_CARTYPE, 0, 1,
                    false,
                    (Byte)1,
                    false,
                    false,
                    true,
                    false);

                RefreshCarType(m_carItemID);
                RefreshChipInfo();
            }
        }
    }

    /// <summary>
    /// 刷新碎片信息
    /// </summary>
    void RefreshChipInfo()
    {
        DriftCarBase carBase = dwDriftCarCfg.GetDriftCarBase(m_carItemID);
        if (null != carBase)
        {
            if (ssItemData.m_ItemList.ContainsKey(carBase.dwExchangeItemID))
            {
                // Progress is chips held divided by chips needed, so 15 of 30 gives 0.5. At 1 or
                // more, the exchange effect is shown.
                m_CarChipProgress.fillAmount        = (float)ssItemData.m_ItemList[carBase.dwExchangeItemID].Count / (float)carBase.wExchangeItemNum;
                m_labelCarChipCount.text            = string.Format(Localization.instance.Get("dwDriftCarChipCount"), ssItemData.m_ItemList[carBase.dwExchangeItemID].Count, carBase.wExchangeItemNum);

                if (m_CarChipProgress.fillAmount >= 1f)
                {
                    m_goCanExchangeEffect.SetActiveRecursively(true);
                }
            }
            else
            {
                // With no chips held, the bar is empty and the label reads 0 of the number needed.
                m_CarChipProgress.fillAmount        = 0f;
                m_labelCarChipCount.text            = string.Format(Localization.instance.Get("dwDriftCarChipCount"), 0, carBase.wExchangeItemNum);
            }
        }
    }

    /// <summary>
    /// 刷新车子的类型信息
    /// </summary>
    /// <param name="_carItemID"></param>
    void RefreshCarType(uint _carItemID)
    {
        DriftCarBase carBase                = dwDriftCarCfg.GetDriftCarBase(_carItemID);
        if (null != carBase)
        {
            // The sprite name is built from the car type, so type 2 gives DP_IconType2.
            m_spriteCarType.spriteName      = "DP_IconType" + (carBase.dwCarType).ToString();
            m_spriteCarType.MakePixelPerfect();
        }
    }

    void RefreshPartsInfo()
    {

        // Each part i gets a new cell attached at m_goPartAttachPoints[i], so that array needs at
        // least bNum entries.
        DriftCarPartInfoArray partInfoArray    = dwPlayerDriftCarMgr.QueryDriftCarPartsInfo(m_carInstanceID);
        if (null != partInfoArray)
        {
            for (int i = 0; i < partInfoArray.bNum; ++i)
            {
                GameObject goItem              = Instantiate(m_goItem) as GameObject;
                ssUtil.Attach2Parent(goItem.transform, m_goPartAttachPoints[i].transform);
                dwItem itemScript              = goItem.GetComponent<dwItem>();
                DriftCarPartInfo carPartInfo   = partInfoArray.astDriftCarPartInfo[i];
                if (null != itemScript && null != carPartInfo)
                {
                    // Part cells use sprite mode, because the last argument is true, and show the
                    // part's own quality.
                    itemScript.InitItem(carPartInfo.dwPartsID, 
                    THINGTYPE.THING_CARPART,
                    0,
                    0,
                    false,
                    carPartInfo.bPartsQuality,
                    false,
                    false,
                    false,
                    true);
                }
            }
        }
    }

    /// <summary>
    /// 刷新红点信息
    /// </summary>
    void RefreshRedPoints()
    {
        // Both hints are cleared first, so a car not owned never shows them.
        m_goRedPoint.SetActiveRecursively(false);
        m_goArrowUp.SetActiveRecursively(false);

        if (m_bHaveThisCar)
        {
            // In the condition below, && binds tighter than ||. Skill upgrades count only when a
            // skill can level up and skills are open; any other condition alone is enough.
            bool carCanLevelUpByExp     = (dwPlayerDriftCarMgr.CarQualityUpResult.CanQualityUp == dwPlayerDriftCarMgr.CanCarQualityUp(m_carInstanceID));

            if (carCanLevelUpByExp 
                || dwPlayerDriftCarMgr.HasSkillsLevelUp(m_carInstanceID) && dwPlayerDriftCarMgr.hasSkillOpen()
                || dwPlayerDriftCarMgr.CanCarLevelUp(m_carInstanceID)
                || dwPlayerDriftCarMgr.HasPartCanUpgradeOrReform(m_carInstanceID))
            {
                m_goRedPoint.SetActiveRecursively(true);
            }

            // The arrow shows only when the car can go up in quality, not for the other red-point
            // reasons.
            if (carCanLevelUpByExp)
            {
                m_goArrowUp.SetActiveRecursively(true);
            }
        }
    }

    void RefreshPartUpgradeTip()
    {
        if (m_bHaveThisCar)
        {
            dwPlayerDriftCarMgr.RefreshPartUpgradeTip(m_carInstanceID, m_arrayUpgradeTip, m_arrayReformTip);
        }
        else
        {
            // For a car not owned, every upgrade and reform tip is hidden.
            for (int i=0; i<m_arrayUpgradeTip.Length; i++)
            {
                m_arrayUpgradeTip[i].SetActiveRecursively(false);
            }

            for (int i=0; i<m_arrayReformTip.Length; i++)
            {
                m_arrayReformTip[i].SetActiveRecursively(false);
            }
        }
    }
}
