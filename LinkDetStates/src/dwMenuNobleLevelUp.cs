/*
 * Popup shown on reaching a new noble level, listing the level's privileges in rows named Content1
 * to Content12 under m_Detail. Create releases any earlier popup, places a new one under the UI
 * camera, stores the noble info and calls ShowVip. ShowVip sets the title, hides every row and
 * then fills rows in a fixed order. When the level is above 1, a row for the previous level's
 * privileges comes first. After that, each privilege gets a row if its visible bit is set and its
 * value qualifies. Finally, rows 1 through the count are shown. ReleaseObject and OnExit destroy
 * the tracked popup.
 */
using UnityEngine;

public class dwMenuNobleLevelUp : MonoBehaviour
{
    /// <summary>
    /// Row count. ShowVip and ShowVIPContent address children "Content1" through "Content12", so
    /// the prefab must have at least this many.
    /// </summary>
    private const uint MAX_CONTENT_NUM = 12;
    private static dwMenuNobleLevelUp m_Current;
	public UILabel m_Title;
	public GameObject m_Detail;

    /// <summary>
    /// Set by Create just before ShowVip reads it.
    /// </summary>
    private Protocol.DriftNobleInfo info;

	// Use this for initialization
	void Start () {
	    
	}
    /// <summary>
    /// The returned script is also stored in m_Current. If the prefab lacks this component, both
    /// are null and ShowVip is not called.
    /// </summary>
    public static dwMenuNobleLevelUp Create(Protocol.DriftNobleInfo m_info)
    {
        ReleaseObject();

        GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwMenuNobleLevelUp")) as GameObject;
        GameObject uiCamera = ssGame.UICamera.gameObject;
        if (uiCamera != null)
        {
            go.transform.parent = uiCamera.transform;
            go.transform.localPosition = new Vector3(0, 0, -30);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
        dwMenuNobleLevelUp uiScript = go.GetComponent<dwMenuNobleLevelUp>();
        m_Current = uiScript;
        if (null != m_Current)
        {
            m_Current.info = m_info;
            m_Current.ShowVip();
        }
        return uiScript;
    }

    public void ShowVip()
    {
        if (m_Title)
        {
            // The level number is formatted into the localized title.
            m_Title.text = string.Format(Localization.instance.Get("dwVIP_Level"), info.bNobleLevel);
        }

        // Every row is hidden first, so rows left unfilled below stay hidden.
        for (uint i = 1; i <= MAX_CONTENT_NUM; i++)
        {
            ShowVIPContent(i, false);
        }
        if (m_Detail == null)
            return;

        uint index = 0;
        // At level 3, row 1 reads the previous-level text with 2; at level 1 no such row is used
        // and filling starts at row 1 with the first privilege.
        if (info.bNobleLevel > 1)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_ContainLastVIP"), info.bNobleLevel - 1);
        }
        else
        {
            index = 0;
        }

        // Each privilege advances index first and then writes, so rows stay contiguous. The
        // index < 12 guard caps the last write at row 12.
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_GRANT_DRIFT_SWEEP_NUM) > 0 &&  info.bDailyGrantDriftSweepNum > 0 && index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyGrantDriftSweepNum"), info.bDailyGrantDriftSweepNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_BUY_DRIFT_ENERGY_NUM) > 0 &&  info.bDailyBuyDriftEnergyNum > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyBuyDriftEnergyNum"), info.bDailyBuyDriftEnergyNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_BUY_DRIFT_STATION_ELITE_NUM) > 0 &&  info.bDailyBuyDriftStationEliteNum > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyBuyDriftStationEliteNum"), info.bDailyBuyDriftStationEliteNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_RESET_SPEC_STATION_NUM) > 0 &&  info.bDailyResetSpecStationNum > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyResetSpecStationNum"), info.bDailyResetSpecStationNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_RESET_MATERIAL_STATION) > 0 && info.bDailyResetSpecMaterialStationNum > 0 && index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyResetSpecMaterialStationNum"), info.bDailyResetSpecMaterialStationNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_REFRESH_PART_SHOP_NUM) > 0 &&  info.bDailyRefreshPartShopNum > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyRefreshPartShopNum"), info.bDailyRefreshPartShopNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_TECHNOLOGY_POINT_LIMIT) > 0 &&  info.bTechnologyPointLimit > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_TechnologyPointLimit"), info.bTechnologyPointLimit);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_BUY_TECHNOLOGY_POINT) > 0 &&  info.bDailyBuyTechnologyPointNum > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyBuyTechnologyPointNum"), info.bDailyBuyTechnologyPointNum);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_TROPHY_EXCHANGE_FOR_SILVER_COIN) > 0 &&  info.bDailyTrophyExchangeForSilverCoin > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyTrophyExchangeForSilverCoin"), info.bDailyTrophyExchangeForSilverCoin);
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_GOLD_EXCHANGE_FOR_SILVER_COIN) > 0 &&  info.bDailyGoldExchangeForSilverCoin > 0 &&  index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyGoldExchangeForSilverCoin"), info.bDailyGoldExchangeForSilverCoin);
        }
        // The two unlock privileges need their flag to be exactly 1 and use text with no number.
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_DRIFT_10_SWEEP) > 0 && info.bOpenDrift10Sweep == 1 && index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_OpenDrift10Sweep"));
        }
        if ((info.dwVisibleBit & (uint)Protocol.DRIFT_NOBLE_PRIVILEGE_BIT.ENMDRIFT_NOBLE_PRIVILEGE_BIT_DRIFT_1_KEYPASS) > 0 && info.bOpenDrift1KeyPassSpecStation == 1 && index < MAX_CONTENT_NUM)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_OpenDrift1KeyPassSpecStation"));
        }

        // Rows 1 through index are shown.
        for (uint i = 1; i <= index; i++)
        {
            // For example, at level 4 with only the sweep and energy bits set and positive, index
            // ends at 3. Rows 1 to 3 are shown, and rows 4 to 12 stay hidden.
            ShowVIPContent(i, true);
        }

        // The popup object is renamed to the level, for example "4".
        name = info.bNobleLevel.ToString();
    }

    private void ShowVIPContent(uint index, bool bShow)
    {
        if (m_Detail)
        {
            // If no child with that name exists, Find returns null and this line throws.
            m_Detail.transform.Find("Content" + index).gameObject.SetActiveRecursively(bShow);
        }
    }

    public static void ReleaseObject()
    {
		// Only the tracked popup is destroyed; an untracked instance stays.
		if (null != m_Current)
        {
            Destroy(m_Current.gameObject);
            m_Current = null;
        }
    }

    private void OnExit()
    {
        // Closes whichever popup is tracked, not necessarily this one.
        ReleaseObject();
    }
}
