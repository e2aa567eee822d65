/*
 * Drives a garage menu that shows the selected drift car, its part widgets, and a right-hand panel
 * that switches between an upgrade (part level) page, a reform (part quality) page and a compose
 * page for reform materials. RebuildWidget redraws everything from dwPlayerDriftCarMgr and
 * config-table data for Garage.Instance.m_CurrentSelectedDriftCarID, using the static part index
 * and page type as the current selection. Click handlers change that selection and redraw only the
 * sections it affects. The upgrade, reform and compose handlers check eligibility, then either
 * send a request or open a pop-up. OnUpgrade and OnReform record the part's old level or quality
 * so ShowPartLevelAttrChanged and ShowPartQualityAttrChanged can later list the stat gains.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;
using SSRes;

public class dwMenuPartsUpgrade : MenuComponent<dwMenuPartsUpgrade>
{
    /// <summary>
    /// Chooses which right-hand page RefreshRightSection draws. The compose page has no value here:
    /// it is opened only through RefreshComposeSection and leaves this selection unchanged.
    /// </summary>
    public enum SelectType
    {
        SelectType_Reform = 0,
        SelectType_Upgrade = 1,
    }

    //Ö±²¥³µ
    public GameObject m_goDriftCar;

    //ÁùÁ¬²¿¼þ
    public GameObject[] m_goCarParts = null;

    //ÁùÁ¬²¿¼þSelect±ê¼Ç
    public GameObject[] m_goPartSelectTag;

    //Éý¼¶±ê¼Ç
    public GameObject m_goUpgrade;

    //¸Ä×°±ê¼Ç
    public GameObject m_goReform;

    ////ºÏ³É±ê¼Ç
    public GameObject m_goCompose;

    //items
    public GameObject m_goPartUpgrade;
    /// <summary>
    /// Widgets on the upgrade page. The next-level label, the attribute rows, the upgrade tip and
    /// the cost label are all filled by the RefreshUpgradePage chain.
    /// </summary>
    public UILabel m_labelLevelNext;
    /// <summary>
    /// Attribute rows are filled from index 0 upward, one row for each attribute that is shown. Any
    /// rows left unused stay hidden.
    /// </summary>
    public GameObject[] m_goLevelAttribute;
    public UILabel m_labelUpgradeTip = null;
    public UILabel m_labelUpgradeCost;
    public UILabel m_labelMaxLevelTip;

    /// <summary>
    /// Widgets on the reform page. The part preview is drawn one quality step above the part's
    /// current quality unless the part is already at its maximum quality.
    /// </summary>
    public GameObject m_goPartReform;
    public UILabel m_labelReformCost;
    /// <summary>
    /// The slots are filled in order, one for each non-empty material entry in the next quality's
    /// config. Slots beyond that count stay hidden.
    /// </summary>
    public GameObject[] m_goReformMaterials;
    public GameObject[] m_goReformAttribute;
    public UILabel m_labelReformText;
    public UILabel m_labelMaxQualityTip;

    /// <summary>
    /// Widgets on the compose page, which RefreshComposeSection fills for the material chosen in
    /// OnSelectReformMaterial.
    /// </summary>
    public GameObject m_goComposePart;
    public GameObject m_goComposeReformMaterial;
    public UILabel m_labelComposeMaterailDesc;
    /// <summary>
    /// Filled the same way as the reform material slots. The loop indexes up to four entries, so
    /// there should be at least as many slots as non-empty entries in the config.
    /// </summary>
    public GameObject[] m_goComposeMaterials;
    public UILabel m_labelComposeCost;

    //Éù·Å
    public AudioClip m_audioClip = null;

    /// <summary>
    /// Index 0 is lit on the upgrade page and index 1 on the reform page, so the array needs at
    /// least two elements.
    /// </summary>
    public GameObject[] m_Light;

    /// <summary>
    /// These three objects are shown or hidden together by RefreshEntry, depending on stage
    /// progress.
    /// </summary>
    public GameObject reformTitleButton;
    public GameObject reformTitleBg;
    public GameObject reformTitleBgEff;

    /// <summary>
    /// Static, so the selected part and page survive a rebuild of this menu and are shared by every
    /// instance. RebuildWidget redraws from these values instead of resetting them.
    /// </summary>
    public static int m_carPartIndex = 0;
    public static SelectType m_SelectType = SelectType.SelectType_Upgrade;

    // tutorial call back
    public dwTutorialMgr.TutorialCallBack selectPartItemCallBack;
    /// <summary>
    /// Each tutorial callback is invoked, when set, after its handler has run, whatever the outcome
    /// of that handler.
    /// </summary>
    public dwTutorialMgr.TutorialCallBack upgradeCallBack;
    public dwTutorialMgr.TutorialCallBack reformCallBack;

    /// <summary>
    /// Set by RefreshComposeSection and read by OnCompose and OnGetComposeMaterialNotEnough. It
    /// stays 0 until a reform material has been selected.
    /// </summary>
    private uint m_reformMaterialID = 0;

    //½çÃæÐýÞ¦tips
    public GameObject[] m_arrayUpgradeTip;
    public GameObject[] m_arrayReformTip;

    //³µÍ·Ë²¼äµÄÌØÐ§
    public GameObject[] m_arrayPartUpgradeEffect;
    public GameObject[] m_arrayPartReformEffect;

    /// <summary>
    /// Badges that RefreshRedPoint shows when any part can be upgraded (first badge) or reformed
    /// (second badge).
    /// </summary>
    public GameObject m_goRedPoint1;
    public GameObject m_goRedPoint2;

    //Éù·Å
    public AudioClip m_audioClipReform = null;
    public AudioClip m_audioClipCompose = null;
    public AudioClip m_audioClipUpgrade = null;

    /// <summary>
    /// ²¿¼þ²»×ãÌáÊ¾ÐÅÏ¢
    /// </summary>
    private List<MaterialShortInfo> m_MaterialShortList = new List<MaterialShortInfo>();

    /// <summary>
    /// Records one reform material that the player does not have enough of. _index is the
    /// material's slot in the quality config (0 to 3), and it is also used to pick the tip in
    /// m_arrayReformMaterialTips. _materialNum is how many more units are needed.
    /// </summary>
    public class MaterialShortInfo
    {
        public int _index;
        public uint _materialID;
        public uint _materialNum;
        public MaterialShortInfo(int _i, uint _id, uint _num)
        {
            _index = _i;
            _materialID = _id;
            _materialNum = _num;
        }
    }

    /// <summary>
    /// Multi-line gain summary written by ShowAttrChanged. RebuildWidget hides it again.
    /// </summary>
    public UILabel m_labelAttrChange;
    /// <summary>
    /// Indexed by MaterialShortInfo._index, so this array needs an element for each config slot
    /// that can be short.
    /// </summary>
    public GameObject[] m_arrayReformMaterialTips;

    /// <summary>
    /// Captured just before an upgrade or reform request is sent. It is the baseline that
    /// ShowPartLevelAttrChanged and ShowPartQualityAttrChanged compare against.
    /// </summary>
    private uint m_partOldLevel;
    private uint m_partOldQuality;

    /// <summary>
    /// Full redraw. The tip, effect and red-point steps do not depend on the earlier steps. Effects
    /// are hidden and the attribute-change label is cleared on every rebuild, so a gain summary
    /// does not outlast a redraw.
    /// </summary>
    public override void RebuildWidget()
    {
        RefreshEntry();

        RefreshDriftCarInfo();

        RefreshPartsInfo();

        RefreshRightSection();

        RefreshPartSelectTag();

        //ÌáÊ¾ÐÅÏ¢
        dwPlayerDriftCarMgr.RefreshPartUpgradeTip(Garage.Instance.m_CurrentSelectedDriftCarID, m_arrayUpgradeTip, m_arrayReformTip);

        HideAllEffects();

        RefreshRedPoint();

        m_labelAttrChange.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows the reform title widgets only once the player's current level id is past the level
    /// tied to the part-interface guide. For example, a current level of 12 against a guide level
    /// of 10 shows them, and a current level equal to 10 hides them.
    /// </summary>
    private void RefreshEntry()
    {
        int _curStationId = 0;
        int _curLevelId = 0;
        dwStationCfg.GetStationProcess(ENMDRIFTSTATIONTYPE.ENM_DriftStationType_Level, ref _curStationId, ref _curLevelId);
        int _idForGuide = dwStationCfg.GetLevelIdWithGuideId(ENMDRIFTGUIDEYPE.ENM_DriftGuipeType_PartInterface, ssPlayerInfo.OptionFlagType.DriftWorldPartRemakeGuide);
        bool _enableButton = (_curLevelId > _idForGuide);

        if (reformTitleButton)
        {
            reformTitleButton.SetActiveRecursively(_enableButton);
        }
        if (reformTitleBg)
        {
            reformTitleBg.SetActiveRecursively(_enableButton);
        }
        if (reformTitleBgEff)
        {
            reformTitleBgEff.SetActiveRecursively(_enableButton);
        }
    }

    /// <summary>
    /// Both badges are cleared first, so each one ends up showing only if its own check passes for
    /// the selected car.
    /// </summary>
    private void RefreshRedPoint()
    {
        m_goRedPoint1.SetActiveRecursively(false);
        m_goRedPoint2.SetActiveRecursively(false);

        ulong _instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;

        if (dwPlayerDriftCarMgr.HasPartCanUpgrade(_instanceID))
        {
            m_goRedPoint1.SetActiveRecursively(true);
        }
        if (dwPlayerDriftCarMgr.HasPartCanReform(_instanceID))
        {
            m_goRedPoint2.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Turns off every upgrade and reform effect object. ShowPartUpgradeEffect and
    /// ShowPartReformEffect switch on single ones again.
    /// </summary>
    private void HideAllEffects()
    {
        for (int i = 0; i < m_arrayPartUpgradeEffect.Length; ++i)
        {
            m_arrayPartUpgradeEffect[i].SetActiveRecursively(false);
        }
        for (int i = 0; i < m_arrayPartReformEffect.Length; ++i)
        {
            m_arrayPartReformEffect[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// An index outside the array is ignored instead of throwing.
    /// </summary>
    public void ShowPartUpgradeEffect(int _index)
    {
        if (_index >= 0 && _index < m_arrayPartUpgradeEffect.Length)
        {
            m_arrayPartUpgradeEffect[_index].SetActiveRecursively(true);
        }
    }

    public void ShowPartReformEffect(int _index)
    {
        if (_index >= 0 && _index < m_arrayPartReformEffect.Length)
        {
            m_arrayPartReformEffect[_index].SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Draws the selected car at its car level and quality. Nothing happens if the manager has no
    /// info for the car id.
    /// </summary>
    private void RefreshDriftCarInfo()
    {
        DriftCarInfo _driftCarInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(Garage.Instance.m_CurrentSelectedDriftCarID);
        if (null != _driftCarInfo)
        {
            dwItem _item = m_goDriftCar.GetComponent<dwItem>();
            if (null != _item)
            {
                _item.InitItem(_driftCarInfo.dwCarID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(Garage.Instance.m_CurrentSelectedDriftCarID), false, _driftCarInfo.bCarQuality, false, false, true, false);
            }
        }
    }

    /// <summary>
    /// Hides all part widgets first, then activates one for each part the manager reports. Part i
    /// goes to widget i, so widgets past bNum stay hidden. If there is no part array, all of them
    /// stay hidden.
    /// </summary>
    private void RefreshPartsInfo()
    {
        for (int i = 0; i < m_goCarParts.Length; ++i)
        {
            m_goCarParts[i].SetActiveRecursively(false);
        }

        Protocol.DriftCarPartInfoArray _driftCarPartInfoArray = dwPlayerDriftCarMgr.QueryDriftCarPartsInfo(Garage.Instance.m_CurrentSelectedDriftCarID);
        if (null != _driftCarPartInfoArray)
        {
            for (int i = 0; i < _driftCarPartInfoArray.bNum; ++i)
            {
                m_goCarParts[i].SetActiveRecursively(true);

                dwItem _item = m_goCarParts[i].GetComponent<dwItem>();
                Protocol.DriftCarPartInfo _driftCarPartInfo = _driftCarPartInfoArray.astDriftCarPartInfo[i];
                if (null != _item && null != _driftCarPartInfo)
                {
                    _item.InitItem(_driftCarPartInfo.dwPartsID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS, 0, (int)_driftCarPartInfo.wPartsLevel, false, _driftCarPartInfo.bPartsQuality, false, false, false, true);
                }
            }
        }
    }

    /// <summary>
    /// Picks the page from the static m_SelectType. Any value other than the two enum members draws
    /// nothing.
    /// </summary>
    private void RefreshRightSection()
    {
        if (m_SelectType == SelectType.SelectType_Upgrade)
        {
            RefreshUpgradePage();
        }
        else if (m_SelectType == SelectType.SelectType_Reform)
        {
            RefreshReformPage();
        }
    }

    /// <summary>
    /// True when the selected part's level has reached the configured maximum for its part id.
    /// Returns false when the part info is missing.
    /// </summary>
    private bool IsMaxPartLevel(ulong _instanceID, int _partIndex)
    {
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
        if (null != _driftCarPartInfo && _driftCarPartInfo.wPartsLevel >= dwDriftCarPartsLevelCfg.GetMaxPartLevel(_driftCarPartInfo.dwPartsID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Switches the panel to the upgrade page, then fills in the max-level notice, the part
    /// preview, the attribute rows and the cost for the selected part.
    /// </summary>
    private void RefreshUpgradePage()
    {
        m_goReform.SetActiveRecursively(false);
        m_goCompose.SetActiveRecursively(false);
        m_goUpgrade.SetActiveRecursively(true);
        m_Light[0].SetActiveRecursively(true);
        m_Light[1].SetActiveRecursively(false);

        ulong _instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;

        //×î¸ßµÈ¼¶
        RefreshMaxLevelInfo(_instanceID, m_carPartIndex);

        RefreshPartLevel(_instanceID, m_carPartIndex);
        RefreshUpgradeAttribute(_instanceID, m_carPartIndex);

        //ÏûºÄ
        RefreshUpgradeChargeInfo(_instanceID, m_carPartIndex);
    }

    /// <summary>
    /// The max-level notice is shown only when IsMaxPartLevel holds. Otherwise it is hidden, so it
    /// never carries over from another part.
    /// </summary>
    private void RefreshMaxLevelInfo(ulong _instanceID, int _partIndex)
    {
        if (IsMaxPartLevel(_instanceID, _partIndex))
        {
            m_labelMaxLevelTip.gameObject.SetActiveRecursively(true);
        }
        else
        {
            m_labelMaxLevelTip.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Draws the part at its current level. When the part is not yet at max level, it also shows
    /// the next-level text. For example, level 5 formats the dwDriftCarPartLevel string with 6.
    /// </summary>
    private void RefreshPartLevel(ulong _instanceID, int _partIndex)
    {
        dwItem _item = m_goPartUpgrade.GetComponent<dwItem>();
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
        if (null != _item && null != _driftCarPartInfo)
        {
            _item.InitItem(_driftCarPartInfo.dwPartsID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS, 0, (int)_driftCarPartInfo.wPartsLevel, false, _driftCarPartInfo.bPartsQuality, false, false, true, true);
            if (IsMaxPartLevel(_instanceID, _partIndex))
            {
                m_labelLevelNext.gameObject.SetActiveRecursively(false);
            }
            else
            {
                m_labelLevelNext.gameObject.SetActiveRecursively(true);
                m_labelLevelNext.text = String.Format(Localization.instance.Get("dwDriftCarPartLevel"), (_driftCarPartInfo.wPartsLevel + 1));
            }
        }
    }

    /// <summary>
    /// Hides every attribute row, then refills them. At max level, only the part's current totals
    /// are shown. Otherwise each row shows its total plus the gain from the level config, taken as
    /// next-level value minus current-level value. The rows stay hidden if either config entry is
    /// missing.
    /// </summary>
    private void RefreshUpgradeAttribute(ulong _instanceID, int _partIndex)
    {
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
        if (null != _driftCarPartInfo)
        {
            for (int i = 0; i < m_goLevelAttribute.Length; ++i)
            {
                m_goLevelAttribute[i].SetActiveRecursively(false);
            }

            DriftCarPerformAttr _driftCarPerformAttr = dwPlayerDriftCarMgr.GetDriftCarPartPerformAttr(_instanceID, m_carPartIndex);
            if (null != _driftCarPerformAttr)
            {
                if (IsMaxPartLevel(_instanceID, _partIndex))
                {
                    RefreshAttribute(m_goLevelAttribute, _driftCarPerformAttr);
                }
                else
                {
                    DriftCarPerformAttr _nextPerformAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, _driftCarPartInfo.wPartsLevel + 1u);
                    DriftCarPerformAttr _curLevelPerformAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, _driftCarPartInfo.wPartsLevel);

                    if (null != _nextPerformAttr && null != _curLevelPerformAttr)
                    {
                        RefreshAttribute(m_goLevelAttribute, _driftCarPerformAttr, _curLevelPerformAttr, _nextPerformAttr);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The silver cost label is filled even at max level. The tip below it is hidden at max level.
    /// Otherwise the tip shows one message when _violenceMoney is 0, and a formatted message
    /// carrying _violenceMoney when it is not.
    /// </summary>
    private void RefreshUpgradeChargeInfo(ulong _instanceID, int _partIndex)
    {
        uint _violenceMoney = 0;
        uint _needSiliver = 0;
        dwPlayerDriftCarMgr.GetDriftCarPartUpgradeCost(_instanceID, m_carPartIndex, ref _violenceMoney, ref _needSiliver);
        m_labelUpgradeCost.text = _needSiliver.ToString();

        if (IsMaxPartLevel(_instanceID, _partIndex))
        {
            m_labelUpgradeTip.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_labelUpgradeTip.gameObject.SetActiveRecursively(true);

            if (_violenceMoney == 0)
            {
                m_labelUpgradeTip.text = Localization.instance.Get("dwReachCurCarLevel");
            }
            else
            {
                m_labelUpgradeTip.text = string.Format(Localization.instance.Get("dwUpgradeDriftCarPartsTip"), _violenceMoney);
            }
        }
    }

    /// <summary>
    /// True when the part's quality has reached the configured maximum for its part id. Returns
    /// false when the part info is missing.
    /// </summary>
    private bool IsMaxPartQuality(ulong _instanceID, int _partIndex)
    {
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, _partIndex);
        if (null != _driftCarPartInfo && _driftCarPartInfo.bPartsQuality >= dwDriftCarPartsQualityCfg.GetMaxPartQuality(_driftCarPartInfo.dwPartsID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Switches the panel to the reform page, then fills in the max-quality notice, the part
    /// preview, the attribute rows and the material requirements.
    /// </summary>
    private void RefreshReformPage()
    {
        m_goReform.SetActiveRecursively(true);
        m_goCompose.SetActiveRecursively(false);
        m_goUpgrade.SetActiveRecursively(false);
        m_Light[0].SetActiveRecursively(false);
        m_Light[1].SetActiveRecursively(true);

        ulong _instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;

        RefreshMaxQualityInfo(_instanceID, m_carPartIndex);

        RefreshPartQuality(_instanceID, m_carPartIndex);
        RefreshReformAttribute(_instanceID, m_carPartIndex);
        RefreshReformMeterialInfo(_instanceID, m_carPartIndex);
    }

    private void RefreshMaxQualityInfo(ulong _instanceID, int _partIndex)
    {
        if (IsMaxPartQuality(_instanceID, _partIndex))
        {
            m_labelMaxQualityTip.gameObject.SetActiveRecursively(true);
        }
        else
        {
            m_labelMaxQualityTip.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Previews the part one quality step up so the player sees the reform result. At max quality
    /// it shows the current quality.
    /// </summary>
    private void RefreshPartQuality(ulong _instanceID, int _partIndex)
    {
        dwItem _item = m_goPartReform.GetComponent<dwItem>();
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);

        if (null != _item && null != _driftCarPartInfo)
        {
            if (IsMaxPartQuality(_instanceID, _partIndex))
            {
                _item.InitItem(_driftCarPartInfo.dwPartsID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS, 0, (int)_driftCarPartInfo.wPartsLevel, false, _driftCarPartInfo.bPartsQuality, false, false, true, true);
            }
            else
            {
                _item.InitItem(_driftCarPartInfo.dwPartsID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS, 0, (int)_driftCarPartInfo.wPartsLevel, false, (byte)(_driftCarPartInfo.bPartsQuality + 1), false, false, true, true);
            }
        }
    }

    /// <summary>
    /// At max quality, the cost shows "0", the material slots are hidden and all shortage records
    /// are cleared. Otherwise the cost and materials come from the quality config for quality + 1.
    /// If that config is missing, the previous labels are left as they were.
    /// </summary>
    private void RefreshReformMeterialInfo(ulong _instanceID, int _partIndex)
    {
        if (IsMaxPartQuality(_instanceID, _partIndex))
        {
            m_labelReformCost.text = "0";
            m_labelReformText.gameObject.SetActiveRecursively(false);
            for (int i = 0; i < m_goReformMaterials.Length; ++i)
            {
                m_goReformMaterials[i].SetActiveRecursively(false);
            }
            ClearShowTips();
        }
        else
        {
            DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
            if (null != _driftCarPartInfo)
            {
                DriftCarPartsQuality _partQualityCfg = dwDriftCarPartsQualityCfg.GetDriftCarPartsQualityCfg(_driftCarPartInfo.dwPartsID, (uint)_driftCarPartInfo.bPartsQuality + 1);
                if (null != _partQualityCfg)
                {
                    m_labelReformCost.text = _partQualityCfg.dwNeedSilver.ToString();

                    RefreshReformMeterials(_partQualityCfg);
                }
            }
        }
    }

    /// <summary>
    /// Hides every shortage tip and empties m_MaterialShortList, so shortages from an earlier part
    /// or quality are not carried over.
    /// </summary>
    private void ClearShowTips()
    {
        for (int i = 0; i < m_arrayReformMaterialTips.Length; ++i)
        {
            m_arrayReformMaterialTips[i].SetActiveRecursively(false);
        }
        m_MaterialShortList.Clear();
    }

    /// <summary>
    /// Shows a tip for the first non-null shortage record only, because the break ends the loop
    /// after it. The text depends on whether the missing amount can be composed, as reported by
    /// CanComposeMaterial. Each tip object needs a child named "Label".
    /// </summary>
    private void RefreshShowTips()
    {
        for (int i = 0; i < m_MaterialShortList.Count; ++i)
        {
            MaterialShortInfo _info = m_MaterialShortList[i];
            if (null != _info)
            {
                int _index = _info._index;
                m_arrayReformMaterialTips[_index].SetActiveRecursively(true);
                UILabel _label = m_arrayReformMaterialTips[_index].transform.Find("Label").GetComponent<UILabel>();

                if (dwPlayerDriftCarMgr.ComposeMaterialResult.CanCompose == dwPlayerDriftCarMgr.CanComposeMaterial(_info._materialID, _info._materialNum))
                {
                    _label.text = Localization.instance.Get("dwCanComposeAllReformMaterail");
                }
                else
                {
                    _label.text = Localization.instance.Get("dwReformMaterailNotEnough");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds both the material slots and the shortage list from one quality config. The shortage
    /// list is cleared first, so it always matches the part and quality being shown.
    /// </summary>
    private void RefreshReformMeterials(DriftCarPartsQuality _partQualityCfg)
    {
        ClearShowTips();

        for (int i = 0; i < m_goReformMaterials.Length; ++i)
        {
            m_goReformMaterials[i].SetActiveRecursively(false);
        }

        //ÐèÒªµÄ²ÄÁÏ
        int _index = 0;
        if (null != _partQualityCfg)
        {
            // Walks the four config entries and skips any with a zero id or zero count. Shown
            // materials are packed into consecutive slots through _index. For example, if only
            // entries 0 and 2 are set, they land in slots 0 and 1.
            for (int i = 0; i < 4; ++i)
            {
                DriftMaterialUse _material = _partQualityCfg.astNeedMaterialArray[(i)];
                if (null != _material && _material.dwMaterialID > 0 && _material.dwMaterialNum > 0)
                {
                    m_goReformMaterials[_index].SetActiveRecursively(true);

                    dwItem _item = m_goReformMaterials[_index].GetComponent<dwItem>();
                    if (null != _item)
                    {
                        _item.InitItem(_material.dwMaterialID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS_QUALITY_MATERIAL, 0, 0, false, (byte)SSRes.eQualityType.QUALITY_1, false, false, false, false);
                    }

                    // Each material slot needs a child named "Num". Its text shows the owned count
                    // against the required count.
                    UILabel _label = m_goReformMaterials[_index].transform.Find("Num").GetComponent<UILabel>();
                    if (null != _label)
                    {
                        if (ssItemData.m_ItemList.ContainsKey(_material.dwMaterialID))
                        {
                            _label.text = String.Format(Localization.instance.Get("dwReformMaterialCount"), ssItemData.m_ItemList[_material.dwMaterialID].Count, _material.dwMaterialNum);
                            // A shortfall is recorded as required minus owned. For example,
                            // needing 5 while owning 2 records 3. A material the player does not
                            // own at all records the full required count.
                            if (ssItemData.m_ItemList[_material.dwMaterialID].Count < _material.dwMaterialNum)
                            {
                                uint _composeNum = (uint)(_material.dwMaterialNum - ssItemData.m_ItemList[_material.dwMaterialID].Count);
                                m_MaterialShortList.Add(new MaterialShortInfo(i, _material.dwMaterialID, _composeNum));
                            }
                        }
                        else
                        {
                            _label.text = String.Format(Localization.instance.Get("dwReformMaterialCount"), 0, _material.dwMaterialNum);
                            m_MaterialShortList.Add(new MaterialShortInfo(i, _material.dwMaterialID, _material.dwMaterialNum));
                        }
                    }

                    ++_index;
                }
            }
        }
    }

    /// <summary>
    /// Mirrors RefreshUpgradeAttribute, but uses the quality config. It compares quality + 1 with
    /// the current quality, and at max quality it falls back to the totals-only view.
    /// </summary>
    private void RefreshReformAttribute(ulong _instanceID, int _partIndex)
    {
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
        if (null != _driftCarPartInfo)
        {
            for (int i = 0; i < m_goReformAttribute.Length; ++i)
            {
                m_goReformAttribute[i].SetActiveRecursively(false);
            }

            DriftCarPerformAttr _driftCarPerformAttr = dwPlayerDriftCarMgr.GetDriftCarPartPerformAttr(_instanceID, m_carPartIndex);
            if (null != _driftCarPerformAttr)
            {
                if (IsMaxPartQuality(_instanceID, _partIndex))
                {
                    RefreshAttribute(m_goReformAttribute, _driftCarPerformAttr);
                }
                else
                {
                    DriftCarPerformAttr _nextPerformAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, _driftCarPartInfo.bPartsQuality + 1u);
                    DriftCarPerformAttr _curQualityPerformAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, _driftCarPartInfo.bPartsQuality);

                    if (null != _nextPerformAttr && null != _curQualityPerformAttr)
                    {
                        RefreshAttribute(m_goReformAttribute, _driftCarPerformAttr, _curQualityPerformAttr, _nextPerformAttr);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Ë¢ÐÂÊôÐÔ£¨Í¨ÓÃ£¬µÈ¼¶»òÕßÆ·ÖÊ£©
    /// </summary>
    /// <param name="_goAttributes"></param>
    /// <param name="_showCurTotal"></param>
    /// <param name="_showCur"></param>
    /// <param name="_showNext"></param>
    public static void RefreshAttribute(GameObject[] _goAttributes, DriftCarPerformAttr _showCurTotal, DriftCarPerformAttr _showCur, DriftCarPerformAttr _showNext)
    {
        // Nothing is drawn unless there is at least one widget and all three attribute sets are
        // present. Rows the caller hid beforehand stay hidden for attributes that are skipped.
        if (_goAttributes.Length > 0 && null != _showCurTotal && null != _showCur && null != _showNext)
        {
            int _index = 0;
            // Each attribute in turn is shown only when next minus current computes greater than
            // zero, and only while a free widget remains. The row shows the total value and that
            // difference. For example, with a total of 250, a current value of 100 and a next
            // value of 110, it shows 250 with an add of 10.
            if (_showNext.dwTopSpeedShow - _showCur.dwTopSpeedShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.TOPSPEED, _showCurTotal.dwTopSpeedShow, _showNext.dwTopSpeedShow - _showCur.dwTopSpeedShow);
                ++_index;
            }
            if (_showNext.dwAccelerationShow - _showCur.dwAccelerationShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.ACCELERATION, _showCurTotal.dwAccelerationShow, _showNext.dwAccelerationShow - _showCur.dwAccelerationShow);
                ++_index;
            }
            if (_showNext.dwDriftSpeedShow - _showCur.dwDriftSpeedShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.DRIFTSPEED, _showCurTotal.dwDriftSpeedShow, _showNext.dwDriftSpeedShow - _showCur.dwDriftSpeedShow);
                ++_index;
            }
            if (_showNext.dwDriftGatherGasShow - _showCur.dwDriftGatherGasShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.DRIFTGATHERGAS, _showCurTotal.dwDriftGatherGasShow, _showNext.dwDriftGatherGasShow - _showCur.dwDriftGatherGasShow);
                ++_index;
            }
            if (_showNext.dwRecoveryShow - _showCur.dwRecoveryShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.RECOVERY, _showCurTotal.dwRecoveryShow, _showNext.dwRecoveryShow - _showCur.dwRecoveryShow);
                ++_index;
            }
            if (_showNext.dwGasConsumeShow - _showCur.dwGasConsumeShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.GASCONSUME, _showCurTotal.dwGasConsumeShow, _showNext.dwGasConsumeShow - _showCur.dwGasConsumeShow);
                ++_index;
            }
            if (_showNext.dwGasAccelerShow - _showCur.dwGasAccelerShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.GASACCELER, _showCurTotal.dwGasAccelerShow, _showNext.dwGasAccelerShow - _showCur.dwGasAccelerShow);
                ++_index;
            }
            if (_showNext.dwJetAccelerationShow - _showCur.dwJetAccelerationShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.JETACCELERATION, _showCurTotal.dwJetAccelerationShow, _showNext.dwJetAccelerationShow - _showCur.dwJetAccelerationShow);
                ++_index;
            }
            if (_showNext.dwCollisionSlowShow - _showCur.dwCollisionSlowShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.COLLISIONSLOW, _showCurTotal.dwCollisionSlowShow, _showNext.dwCollisionSlowShow - _showCur.dwCollisionSlowShow);
                ++_index;
            }
        }
    }

    /// <summary>
    /// Fills one attribute row. The row needs children named "type", "paraCur" and "paraAdd". The
    /// add label is hidden when _bShowAdd is false, which is how the totals-only overload shows
    /// values without a gain.
    /// </summary>
    private static void RefreshAttributeItem(GameObject _item, DRIFT_TECHLONOGY_TYPE _type, uint _cur, uint _add = 0, bool _bShowAdd = true)
    {
        if (null != _item)
        {
            _item.SetActiveRecursively(true);

            UILabel typeLabel = _item.transform.Find("type").GetComponent<UILabel>();
            UILabel curValueLabel = _item.transform.Find("paraCur").GetComponent<UILabel>();
            UILabel addValueLabel = _item.transform.Find("paraAdd").GetComponent<UILabel>();

            if (typeLabel)
            {
                // A type with no case here leaves the previous name text on the label.
                switch (_type)
                {
                    case DRIFT_TECHLONOGY_TYPE.TOPSPEED:
                        typeLabel.text = Localization.instance.Get("dwTopSpeedShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.ACCELERATION:
                        typeLabel.text = Localization.instance.Get("dwAccelerationShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.DRIFTSPEED:
                        typeLabel.text = Localization.instance.Get("dwDriftSpeedShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.DRIFTGATHERGAS:
                        typeLabel.text = Localization.instance.Get("dwDriftGatherGasShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.RECOVERY:
                        typeLabel.text = Localization.instance.Get("dwRecoveryShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.GASCONSUME:
                        typeLabel.text = Localization.instance.Get("dwGasConsumeShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.GASACCELER:
                        typeLabel.text = Localization.instance.Get("dwGasAccelerShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.JETACCELERATION:
                        typeLabel.text = Localization.instance.Get("dwJetAccelerationShow");
                        break;
                    case DRIFT_TECHLONOGY_TYPE.COLLISIONSLOW:
                        typeLabel.text = Localization.instance.Get("dwCollisionSlowShow");
                        break;
                }
            }
            if (curValueLabel)
            {
                curValueLabel.text = _cur.ToString();
            }
            if (addValueLabel)
            {
                if (_bShowAdd)
                {
                    addValueLabel.gameObject.SetActiveRecursively(true);
                    addValueLabel.text = String.Format(Localization.instance.Get("dwAttributeValueAdd"), _add);
                }
                else
                {
                    addValueLabel.gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    /// <summary>
    /// Totals-only view, used when the part has reached its maximum. It shows each attribute whose
    /// total is greater than zero, in the same fixed order and with the same packing as the
    /// four-argument overload, with the add label hidden.
    /// </summary>
    public static void RefreshAttribute(GameObject[] _goAttributes, DriftCarPerformAttr _showCurTotal)
    {
        if (_goAttributes.Length > 0 && null != _showCurTotal)
        {
            int _index = 0;
            if (_showCurTotal.dwTopSpeedShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.TOPSPEED, _showCurTotal.dwTopSpeedShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwAccelerationShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.ACCELERATION, _showCurTotal.dwAccelerationShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwDriftSpeedShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.DRIFTSPEED, _showCurTotal.dwDriftSpeedShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwDriftGatherGasShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.DRIFTGATHERGAS, _showCurTotal.dwDriftGatherGasShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwRecoveryShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.RECOVERY, _showCurTotal.dwRecoveryShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwGasConsumeShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.GASCONSUME, _showCurTotal.dwGasConsumeShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwGasAccelerShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.GASACCELER, _showCurTotal.dwGasAccelerShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwJetAccelerationShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.JETACCELERATION, _showCurTotal.dwJetAccelerationShow, 0, false);
                ++_index;
            }
            if (_showCurTotal.dwCollisionSlowShow > 0 && _index < _goAttributes.Length)
            {
                RefreshAttributeItem(_goAttributes[_index], DRIFT_TECHLONOGY_TYPE.COLLISIONSLOW, _showCurTotal.dwCollisionSlowShow, 0, false);
                ++_index;
            }
        }
    }

    /// <summary>
    /// Hides every select tag, then shows the one at m_carPartIndex. An index out of range leaves
    /// all tags hidden.
    /// </summary>
    private void RefreshPartSelectTag()
    {
        for (int i = 0; i < m_goPartSelectTag.Length; ++i)
        {
            m_goPartSelectTag[i].SetActiveRecursively(false);
        }
        if (m_carPartIndex >= 0 && m_carPartIndex < m_goPartSelectTag.Length)
        {
            m_goPartSelectTag[m_carPartIndex].SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Finds which part widget sent the event. It redraws only when a different part has been
    /// chosen, so clicking the current part again does nothing. The tutorial callback still fires,
    /// even when no widget matches.
    /// </summary>
    private void OnSelectPartItem(GameObject sender)
    {
        for (int i = 0; i < m_goCarParts.Length; ++i)
        {
            if (m_goCarParts[i] == sender)
            {
                if (m_carPartIndex != i)
                {
                    m_carPartIndex = i;
                    RefreshRightSection();
                    RefreshPartSelectTag();
                }
                break;
            }
        }

        if (selectPartItemCallBack != null)
	    {
	        selectPartItemCallBack();
	    }
    }

    /// <summary>
    /// Returns early when the upgrade page is already selected. When the page changes, only the
    /// right-hand section is redrawn.
    /// </summary>
    public void OnUpgradePage()
    {
        if (m_SelectType == SelectType.SelectType_Upgrade)
        {
            return;
        }
        m_SelectType = SelectType.SelectType_Upgrade;
        RefreshUpgradePage();
    }

    /// <summary>
    /// Same as OnUpgradePage, but for the reform page.
    /// </summary>
    public void OnReformPage()
    {
        if (m_SelectType == SelectType.SelectType_Reform)
        {
            return;
        }
        m_SelectType = SelectType.SelectType_Reform;

        RefreshReformPage();
    }

    /// <summary>
    /// Asks the manager whether the selected part can level up. On success, it stores the current
    /// level in m_partOldLevel before sending the request, so the later gain display has a
    /// baseline. Each failure result shows its own pop-up, and a result not listed here shows
    /// nothing.
    /// </summary>
    private void OnUpgrade()
    {
        ulong _instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
        dwPlayerDriftCarMgr.PartLevelUpResult _result = dwPlayerDriftCarMgr.CanPartLevelUp(_instanceID, m_carPartIndex);
        switch (_result)
        {
            case dwPlayerDriftCarMgr.PartLevelUpResult.CanLevelUp:
                Protocol.DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
                if (null != _driftCarPartInfo)
                {
                    m_partOldLevel = _driftCarPartInfo.wPartsLevel;
                }
                //²¿¼þÉý¼¶
                dwPlayerDriftCarMgr.ReqUpgradeDriftCarParts(_instanceID, m_carPartIndex);
                break;
            case dwPlayerDriftCarMgr.PartLevelUpResult.LevelMax:
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwReachPartMaxLevel"));
                break;
            case dwPlayerDriftCarMgr.PartLevelUpResult.EqualCarLevel:
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwReachCarLevel"));
                break;
            case dwPlayerDriftCarMgr.PartLevelUpResult.SilverNotEnough:
                // The OK button of this pop-up runs GotoSilverCoinExchange.
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinExchange, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
                break;
        }

        if (upgradeCallBack != null)
        {
            upgradeCallBack();
        }
    }

    /// <summary>
    /// The shortage tip is shown before the eligibility check, so a shortage message appears
    /// whatever the outcome. On success, the current quality is stored in m_partOldQuality before
    /// the reform request is sent. Results not listed show nothing.
    /// </summary>
    private void OnReform()
    {
        RefreshShowTips();

        ulong _instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
        dwPlayerDriftCarMgr.PartQualityUpResult _result = dwPlayerDriftCarMgr.CanPartQualityUp(_instanceID, m_carPartIndex);
        switch (_result)
        {
            case dwPlayerDriftCarMgr.PartQualityUpResult.CanQualityUp:
                Protocol.DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
                if (null != _driftCarPartInfo)
                {
                    m_partOldQuality = _driftCarPartInfo.bPartsQuality;
                }

                //²¿¼þ¸Ä×°
                dwPlayerDriftCarMgr.ReqReformDriftCarParts(_instanceID, m_carPartIndex);
                break;
            case dwPlayerDriftCarMgr.PartQualityUpResult.QualityMax:
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwReachPartMaxQuality"));
                break;
            case dwPlayerDriftCarMgr.PartQualityUpResult.SilverNotEnough:
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinExchange, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
                break;
        }

        if (reformCallBack != null)
        {
            reformCallBack();
        }
    }

    /// <summary>
    /// Checks whether one unit of the material in m_reformMaterialID can be composed. On success it
    /// sends the combine request. On failure it opens a pop-up that offers either a way to get
    /// materials or the silver exchange.
    /// </summary>
    private void OnCompose()
    {
        dwPlayerDriftCarMgr.ComposeMaterialResult _result = dwPlayerDriftCarMgr.CanComposeMaterial(m_reformMaterialID, 1);
        switch (_result)
        {
            case dwPlayerDriftCarMgr.ComposeMaterialResult.CanCompose:
                //¸Ä×°²ÄÁÏºÏ³É
                dwPlayerDriftCarMgr.ReqCombineReformMaterial(m_reformMaterialID);
                break;
            case dwPlayerDriftCarMgr.ComposeMaterialResult.MetarialNotEnough:
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGetComposeMaterialNotEnough, null, Localization.instance.Get("dwComposeMaterailNotEnough"));
                break;
            case dwPlayerDriftCarMgr.ComposeMaterialResult.SilverNotEnough:
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, GotoSilverCoinExchange, null, Localization.instance.Get("dwCommonNotEnoughSilverCoin"));
                break;
        }
    }

    /// <summary>
    /// Saves the current garage UI state in dwMenuSilverExchange.m_OldState before switching to the
    /// silver exchange state.
    /// </summary>
    void GotoSilverCoinExchange()
    {
        dwMenuSilverExchange.m_OldState = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SILVEREXCHANGE);
    }

    /// <summary>
    /// Passes the value from GetComposeMaterailIDNotEnough for the selected reform material on to
    /// dwMenuGetDriftCarMaterial. A value of zero opens nothing.
    /// </summary>
    void OnGetComposeMaterialNotEnough()
    {
        uint _composeNum = dwPlayerDriftCarMgr.GetComposeMaterailIDNotEnough(m_reformMaterialID);
        if (_composeNum > 0)
        {
            dwMenuGetDriftCarMaterial.Create(ENMDRIFTSTATIONTYPE.ENM_DriftStationType_Level, _composeNum);
        }
    }

    /// <summary>
    /// Opens the get-material menu for the item id of the clicked material's dwItem. It does
    /// nothing if the sender has no dwItem.
    /// </summary>
    private void OnGetComposeMaterial(GameObject sender)
    {
        dwItem _item = sender.GetComponent<dwItem>();
        if (null != _item)
        {
            dwMenuGetDriftCarMaterial.Create(ENMDRIFTSTATIONTYPE.ENM_DriftStationType_Level, _item.itemProperty.itemID);
        }
    }

    /// <summary>
    /// Opens the compose page for the clicked reform material, passing on that material's id, level
    /// and quality.
    /// </summary>
    private void OnSelectReformMaterial(GameObject sender)
    {
        dwItem _item = sender.GetComponent<dwItem>();
        if (_item)
        {
            RefreshComposeSection(_item.itemProperty.itemID, (int)_item.itemProperty.level, (byte)_item.itemProperty.qualityLevel);
        }
    }

    /// <summary>
    /// Stores the material id for OnCompose, then shows only the compose page. The selection lights
    /// and m_SelectType are left untouched. The part preview shows quality + 1. The description
    /// text comes from a localization key built from the material id.
    /// </summary>
    private void RefreshComposeSection(uint _reformMaterialID, int _reformMaterialLevel, byte _reformMaterialQuality)
    {
        m_reformMaterialID = _reformMaterialID;
        m_goReform.SetActiveRecursively(false);
        m_goCompose.SetActiveRecursively(true);
        m_goUpgrade.SetActiveRecursively(false);

        ulong _instanceID = Garage.Instance.m_CurrentSelectedDriftCarID;

        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(_instanceID, m_carPartIndex);
        if (null != _driftCarPartInfo)
        {
            dwItem _item = m_goComposePart.GetComponent<dwItem>();
            if (null != _item)
            {
                _item.InitItem(_driftCarPartInfo.dwPartsID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS, 0, (int)_driftCarPartInfo.wPartsLevel, false, (byte)(_driftCarPartInfo.bPartsQuality + 1), false, false, true, true);
            }
        }

        dwItem _itemReformMaterial = m_goComposeReformMaterial.GetComponent<dwItem>();
        if (_itemReformMaterial)
        {
            _itemReformMaterial.InitItem(_reformMaterialID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS_QUALITY_MATERIAL, 0, _reformMaterialLevel, false, _reformMaterialQuality, false, false, true, false);
        }

        m_labelComposeMaterailDesc.text = Localization.instance.Get("dwTrunkItemDesc_" + _reformMaterialID);
        RefreshComposeMeterialsInfo(_reformMaterialID);
    }

    /// <summary>
    /// Fills the compose cost and up to four ingredient slots, packed the same way as the reform
    /// materials. It shows the owned count against the required count but records no shortages. If
    /// the config is missing, the previous contents stay.
    /// </summary>
    private void RefreshComposeMeterialsInfo(uint _reformMaterialID)
    {
        DriftCarPartsQualityMaterial _partMaterialCfg = dwDriftCarPartsQualityMaterialCfg.GetCarPartsQualityMaterialCfg(_reformMaterialID);
        if (null != _partMaterialCfg)
        {
            m_labelComposeCost.text = _partMaterialCfg.dwNeedSilver.ToString();
            for (int i = 0; i < m_goComposeMaterials.Length; ++i)
            {
                m_goComposeMaterials[i].SetActiveRecursively(false);
            }

            //ÐèÒªµÄ²ÄÁÏ
            int _index = 0;
            for (int i = 0; i < 4; ++i)
            {
                DriftMaterialUse _material = _partMaterialCfg.astNeedMaterialArray[(i)];
                if (null != _material && _material.dwMaterialID > 0 && _material.dwMaterialNum > 0)
                {
                    m_goComposeMaterials[_index].SetActiveRecursively(true);

                    dwItem _item = m_goComposeMaterials[_index].GetComponent<dwItem>();
                    if (null != _item)
                    {
                        _item.InitItem(_material.dwMaterialID, SSRes.THINGTYPE.THING_TYPE_SHOW_DRIFTCARPARTS_QUALITY_MATERIAL_MATERIAL, 0, 0, false, (byte)SSRes.eQualityType.QUALITY_1, false, false, false, false);
                    }

                    UILabel _label = m_goComposeMaterials[_index].transform.Find("Num").GetComponent<UILabel>();
                    if (null != _label)
                    {
                        if (ssItemData.m_ItemList.ContainsKey(_material.dwMaterialID))
                        {
                            _label.text = String.Format(Localization.instance.Get("dwReformMaterialCount"), ssItemData.m_ItemList[_material.dwMaterialID].Count, _material.dwMaterialNum);
                        }
                        else
                        {
                            _label.text = String.Format(Localization.instance.Get("dwReformMaterialCount"), 0, _material.dwMaterialNum);
                        }
                    }

                    ++_index;
                }
            }
        }
    }

    /// <summary>
    /// Plays the navigation sound, then asks Garage to step to the previous car (-1). OnRight steps
    /// to the next car (+1).
    /// </summary>
    private void OnLeft()
    {
        NGUITools.PlaySound(m_audioClip);

        Garage.Instance.NextDriftCar(-1);
    }

    private void OnRight()
    {
        NGUITools.PlaySound(m_audioClip);

        Garage.Instance.NextDriftCar(1);
    }

    /// <summary>
    /// Public hooks that play the compose, reform or upgrade sound.
    /// </summary>
    public void PlayComposeAudio()
    {
        NGUITools.PlaySound(m_audioClipCompose);
    }

    public void PlayReformAudio()
    {
        NGUITools.PlaySound(m_audioClipReform);
    }

    public void PlayUpgradeAudio()
    {
        NGUITools.PlaySound(m_audioClipUpgrade);
    }

    /// <summary>
    /// Compares the level config at m_partOldLevel, saved by OnUpgrade, with the config at
    /// _newLevel, and shows the gains. It shows nothing if either config entry or the part info is
    /// missing.
    /// </summary>
    public void ShowPartLevelAttrChanged(uint _newLevel)
    {
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(Garage.Instance.m_CurrentSelectedDriftCarID, m_carPartIndex);
        if (null != _driftCarPartInfo)
        {
            DriftCarPerformAttr _curAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, m_partOldLevel);
            DriftCarPerformAttr _newAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, _newLevel);
            if (null != _curAttr && null != _newAttr)
            {
                ShowAttrChanged(_curAttr, _newAttr);
            }
        }
    }

    /// <summary>
    /// Same as ShowPartLevelAttrChanged, but uses the quality config and m_partOldQuality, which
    /// OnReform saves.
    /// </summary>
    public void ShowPartQualityAttrChanged(uint _newQuality)
    {
        DriftCarPartInfo _driftCarPartInfo = dwPlayerDriftCarMgr.GetDriftCarPartInfo(Garage.Instance.m_CurrentSelectedDriftCarID, m_carPartIndex);
        if (null != _driftCarPartInfo)
        {
            DriftCarPerformAttr _curAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, m_partOldQuality);
            DriftCarPerformAttr _newAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(_driftCarPartInfo.dwPartsID, _newQuality);
            if (null != _curAttr && null != _newAttr)
            {
                ShowAttrChanged(_curAttr, _newAttr);
            }
        }
    }

    //ÏÔÊ¾²ÎÊý±ä»¯
    public void ShowAttrChanged(DriftCarPerformAttr _oldAttr, DriftCarPerformAttr _newAttr)
    {
        // Builds one line for each attribute whose new minus old value computes greater than zero:
        // the localized name, then the formatted add, then a newline. For example, top speed going
        // from 100 to 110 adds the name followed by an add of 10. The label is shown even when no
        // line was added.
        if (null != _oldAttr && null != _newAttr)
        {
            string _changedResult = string.Empty;
            if (_newAttr.dwTopSpeedShow - _oldAttr.dwTopSpeedShow > 0)
            {
                _changedResult += Localization.instance.Get("dwTopSpeedShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwTopSpeedShow - _oldAttr.dwTopSpeedShow)) + "\n";
            }
            if (_newAttr.dwAccelerationShow - _oldAttr.dwAccelerationShow > 0)
            {
                _changedResult += Localization.instance.Get("dwAccelerationShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwAccelerationShow - _oldAttr.dwAccelerationShow)) + "\n";
            }
            if (_newAttr.dwDriftSpeedShow - _oldAttr.dwDriftSpeedShow > 0)
            {
                _changedResult += Localization.instance.Get("dwDriftSpeedShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwDriftSpeedShow - _oldAttr.dwDriftSpeedShow)) + "\n";
            }
            if (_newAttr.dwDriftGatherGasShow - _oldAttr.dwDriftGatherGasShow > 0)
            {
                _changedResult += Localization.instance.Get("dwDriftGatherGasShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwDriftGatherGasShow - _oldAttr.dwDriftGatherGasShow)) + "\n";
            }
            if (_newAttr.dwRecoveryShow - _oldAttr.dwRecoveryShow > 0)
            {
                _changedResult += Localization.instance.Get("dwRecoveryShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwRecoveryShow - _oldAttr.dwRecoveryShow)) + "\n";
            }
            if (_newAttr.dwGasConsumeShow - _oldAttr.dwGasConsumeShow > 0)
            {
                _changedResult += Localization.instance.Get("dwGasConsumeShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwGasConsumeShow - _oldAttr.dwGasConsumeShow)) + "\n";
            }
            if (_newAttr.dwGasAccelerShow - _oldAttr.dwGasAccelerShow > 0)
            {
                _changedResult += Localization.instance.Get("dwGasAccelerShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwGasAccelerShow - _oldAttr.dwGasAccelerShow)) + "\n";
            }
            if (_newAttr.dwJetAccelerationShow - _oldAttr.dwJetAccelerationShow > 0)
            {
                _changedResult += Localization.instance.Get("dwJetAccelerationShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwJetAccelerationShow - _oldAttr.dwJetAccelerationShow)) + "\n";
            }
            if (_newAttr.dwCollisionSlowShow - _oldAttr.dwCollisionSlowShow > 0)
            {
                _changedResult += Localization.instance.Get("dwCollisionSlowShow");
                _changedResult += String.Format(Localization.instance.Get("dwAttributeValueAdd"), (_newAttr.dwCollisionSlowShow - _oldAttr.dwCollisionSlowShow)) + "\n";
            }

            m_labelAttrChange.text = _changedResult;
            m_labelAttrChange.gameObject.SetActiveRecursively(true);
        }
    }
}
