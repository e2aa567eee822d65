/*
 * Shows the player's noble VIP level, the progress toward the next level and a horizontal row of
 * level items that the user can page through. All data comes from the static ssVipData fields.
 * RebuildWidget fills the labels, then Reset destroys the old items before one item is created per
 * level. It then scrolls the panel to curViewVIPLv and shows or hides the last and next buttons.
 * curViewVIPLv goes back to the player's real level on Awake, BeforeVisible, close and charge. The
 * next and last handlers move it by one page and call RebuildWidget again.
 */
using System.Collections.Generic;
using UnityEngine;

public class dwMenuVIP : MenuComponent<dwMenuVIP>
{
    const float startPanelX = 0;
    const float startClipRangeX = 0;

    public UILabel m_CurVIPLv;
    public UILabel m_Process;
    public UILabel m_ChargeTrophy;
    public UILabel m_NextVIPLv;

    public UISlider m_FillProcess;

    public UIGrid m_Grid;

    public UIPanel m_Panel;

    public GameObject m_ButtonLast;
    public GameObject m_ButtonNext;

    public GameObject m_ChargeInfo;

    private List<GameObject> m_ItemList = new List<GameObject>();
    /// <summary>
    /// The level whose item is scrolled into view, which can differ from the player's real level
    /// while paging.
    /// </summary>
    private uint curViewVIPLv;

    void Awake()
    {
        curViewVIPLv = ssVipData.m_DriftNobleVipLevel;
    }

    protected override void BeforeVisible()
    {
        base.BeforeVisible();
        curViewVIPLv = ssVipData.m_DriftNobleVipLevel;
    }

    public override void RebuildWidget()
    {
        if (ssVipData.m_DriftNobleCfg == null)
            return;
        // Every page turn calls RebuildWidget, so the items from the previous build must be
        // destroyed first or the grid would hold duplicates.
        Reset();

        // The entry at index level+1 holds the save value the next level needs. For example, at
        // level 2 with 300 saved and 500 needed, the labels show "300/500" and "X200", and the
        // slider shows 0.6.
        if (ssVipData.m_DriftNobleVipLevel >= 0 && ssVipData.m_DriftNobleVipLevel < ssVipData.m_DriftNobleCfg.bLevelNum-1)
        {
            m_CurVIPLv.text = string.Format(Localization.instance.Get("NobleVIPLevel"), ssVipData.m_DriftNobleVipLevel);
            m_Process.text = ssVipData.m_DriftNobleAccSaveValue.ToString() + "/" + ssVipData.m_DriftNobleCfg.astDriftNobleInfo[ssVipData.m_DriftNobleVipLevel + 1].dwNeedSaveValue.ToString();
            float process = ssVipData.m_DriftNobleAccSaveValue / (float)ssVipData.m_DriftNobleCfg.astDriftNobleInfo[ssVipData.m_DriftNobleVipLevel + 1].dwNeedSaveValue;
            // Clamped so the bar stays full once the saved value passes the requirement.
            m_FillProcess.sliderValue = Mathf.Min(process, 1.0f);

            // Shows the remaining amount, or 0 when the saved value already exceeds the
            // requirement.
            if (ssVipData.m_DriftNobleCfg.astDriftNobleInfo[ssVipData.m_DriftNobleVipLevel + 1].dwNeedSaveValue >= ssVipData.m_DriftNobleAccSaveValue)
            {
                m_ChargeTrophy.text = "X" + (ssVipData.m_DriftNobleCfg.astDriftNobleInfo[ssVipData.m_DriftNobleVipLevel + 1].dwNeedSaveValue - ssVipData.m_DriftNobleAccSaveValue).ToString();
            }
            else
            {
                m_ChargeTrophy.text = "X" + (0).ToString();
            }
            m_NextVIPLv.text = string.Format(Localization.instance.Get("NobleVIPChargeTip2"), (ssVipData.m_DriftNobleVipLevel + 1));

        }
        else if (ssVipData.m_DriftNobleVipLevel == (ssVipData.m_DriftNobleCfg.bLevelNum -1))
        {
            m_Process.text = " Max";
            m_FillProcess.sliderValue = 1.0f;
            m_CurVIPLv.text = string.Format(Localization.instance.Get("NobleVIPLevel"), ssVipData.m_DriftNobleVipLevel);
            m_NextVIPLv.text = string.Format(Localization.instance.Get("MostTopNobleVIP"));
            m_NextVIPLv.transform.localPosition = new Vector3(0, m_NextVIPLv.transform.localPosition.y, m_NextVIPLv.transform.localPosition.z);
            if (m_ChargeInfo)
            {
                m_ChargeInfo.SetActiveRecursively(false);
            }
        }


        // Level 0 gets no item, so the item for level k sits at grid index k-1, which is the
        // (level-1) offset ScrollNobleVIP relies on.
        for (uint i = 1; i < ssVipData.m_DriftNobleCfg.bLevelNum; i++)
        {
            GameObject item = Instantiate(Resources.Load("UI/DriftWorld/dwItemVIP")) as GameObject;
            item.transform.parent = m_Grid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.GetComponent<dwItemNobleVIP>().Init(ssVipData.m_DriftNobleCfg.astDriftNobleInfo[i]);
            m_ItemList.Add(item);
        }
        m_Grid.Reposition();
        // Scrolling runs after Reposition so that it uses the final grid layout.
        ScrollNobleVIP(curViewVIPLv);

        // Levels 0 and 1 both show the first item, so there is no earlier page to go to.
        if (m_ButtonLast && (curViewVIPLv == 1 || curViewVIPLv == 0))
        {
            m_ButtonLast.SetActiveRecursively(false);
        }
        else if (m_ButtonLast)
        {
            m_ButtonLast.SetActiveRecursively(true);
        }

        if (m_ButtonNext && curViewVIPLv == (ssVipData.m_DriftNobleCfg.bLevelNum - 1))
        {
            m_ButtonNext.SetActiveRecursively(false);
        }
        else if (m_ButtonNext)
        {
            m_ButtonNext.SetActiveRecursively(true);
        }
        
    }

    /// <summary>
    /// Each item is detached before Destroy because Unity delays destruction to the end of the
    /// frame. Without this, the same frame's Reposition would still lay it out.
    /// </summary>
    void Reset()
    {
        foreach (var item in m_ItemList)
        {
            item.transform.parent = null;
            GameObject.Destroy(item);
        }
        m_ItemList.Clear();
    }

    /// <summary>
    /// Moves the panel left by (level-1) cell widths and shifts the clip range right by the same
    /// amount, so the visible window stays put while showing that item. For example, with a
    /// cellWidth of 200 and level 3, x is -400 and the clip x is 400. Levels above bLevelNum are
    /// clamped to bLevelNum. The spring is disabled so the draggable panel does not pull back to
    /// its old place.
    /// </summary>
    public void ScrollNobleVIP(uint nobleVipLevel)
    {
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        float x = 0;
        if (nobleVipLevel <= 1)
        {
            x = startPanelX;
        }
        else
        {
            if (ssVipData.m_DriftNobleCfg != null && nobleVipLevel > ssVipData.m_DriftNobleCfg.bLevelNum)
            {
                nobleVipLevel = ssVipData.m_DriftNobleCfg.bLevelNum;
            }

            x = -m_Grid.cellWidth * (nobleVipLevel - 1);

        }
        m_Panel.transform.localPosition = new Vector3(x, startPanelX, 0);
        m_Panel.clipRange = new Vector4(-x, m_Panel.clipRange.y, m_Panel.clipRange.z, m_Panel.clipRange.w);          
    }


    private void OnNextVIP()
    {
        // Level 0 and level 1 show the same item, so from 0 the view jumps straight to 2.
        if (curViewVIPLv == 0)
        {
            curViewVIPLv +=2;
        }
        else
        {
            curViewVIPLv++;
        }
        
        // Rebuilds only while the viewed level is still below bLevelNum.
        if (ssVipData.m_DriftNobleCfg != null && curViewVIPLv < ssVipData.m_DriftNobleCfg.bLevelNum)
        {
            RebuildWidget();
        }
    }

    private void OnLastVIP()
    {
        curViewVIPLv--;
        if (curViewVIPLv >= 0)
        {
            RebuildWidget();
        }
    }

    private void OnClose()
    {
        curViewVIPLv = ssVipData.m_DriftNobleVipLevel;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_HOME);
    }

    /// <summary>
    /// Resets the viewed level, opens the gold shop and sends it the "SelectThory" message.
    /// </summary>
    private void OnCharge()
    {
        curViewVIPLv = ssVipData.m_DriftNobleVipLevel;
        var ifActive = dwMenuShopGold.Create();
        ifActive.SendMessage("SelectThory");
    }
}
