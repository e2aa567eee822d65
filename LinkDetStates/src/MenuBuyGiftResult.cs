/*
 * Shows the result of buying a gift package in two timed phases. RebuildWidget hides the award
 * area, shows a chest whose sprites depend on the bought package's quality, and schedules
 * ShowAward for two seconds later. ShowAward swaps the chest for the award area and builds one
 * item per award in ssGiftPackageCfg.m_BuyResult, destroying the items of any earlier build first.
 * The award panel is then put back at a fixed start position so each result opens scrolled to the
 * beginning, and OnButtonOK returns the garage to the state stored in the static m_BackTo.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class MenuBuyGiftResult : MenuComponent<MenuBuyGiftResult>
{
    public GameObject m_goAward;
    public GameObject m_goChest;

    public UIGrid m_AwardGrid;
    public UIPanel m_AwardPanel;

    public UISprite m_spriteGiftBox;
    public UISprite m_spriteGiftBoxCover;

    /// <summary>
    /// Items made by RefreshAwardList; ResetAwardList destroys and empties it so repeated builds
    /// don't pile award items into the grid.
    /// </summary>
    List<GameObject> m_AwardList = new List<GameObject>();

    /// <summary>
    /// Used both as the panel's local X and as the clip range's centre X in
    /// ResetAwardPanelStartPos, so the two stay aligned.
    /// </summary>
    public float startAwardPanelX = 17.85699f;
    public float startAwardPanelClipRangeX;

    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.MENU_GIFT_INFO;

    public override void RebuildWidget()
    {
        m_goAward.SetActiveRecursively(false);
        m_goChest.SetActiveRecursively(true);
        RefreshChestColor();

        // Invoke finds ShowAward by its name string, so that method must keep this name; the chest
        // shows for two seconds before the awards replace it.
        Invoke("ShowAward", 2f);
    }

    void ShowAward()
    {
        m_goChest.SetActiveRecursively(false);
        m_goAward.SetActiveRecursively(true);

        RefreshAwardList();
    }

    void RefreshChestColor()
    {
        ENMGIFTQUALITYFLAG quality = ssGiftPackageCfg.GetGiftPackageQuality(ssGiftPackageCfg.m_BuyGiftPackageID);
        switch (quality)
        {
            case ENMGIFTQUALITYFLAG.NMGIFTQUALITY_NORMAL:
                {
                    m_spriteGiftBox.spriteName = "GarageShop_IconGiftBlue1";
                    m_spriteGiftBoxCover.spriteName = "GarageShop_IconGiftBlue1C";
                    break;
                }
            case ENMGIFTQUALITYFLAG.NMGIFTQUALITY_LUXURY:
                {
                    m_spriteGiftBox.spriteName = "GarageShop_IconGiftPurple1";
                    m_spriteGiftBoxCover.spriteName = "GarageShop_IconGiftPurple1C";
                    break;
                }
            case ENMGIFTQUALITYFLAG.NMGIFTQUALITY_BEST:
                {
                    m_spriteGiftBox.spriteName = "GarageShop_IconGiftRed1";
                    m_spriteGiftBoxCover.spriteName = "GarageShop_IconGiftRed1C";
                    break;
                }
            // Any other quality leaves both sprites as they already were.
            default:
                break;
        }
    }

    void ResetAwardList()
    {
        for (int i = 0; i < m_AwardList.Count; ++i)
        {
            // Detached before Destroy because Destroy only takes effect at the end of the frame,
            // while Reposition later in this frame lays out the grid's current children.
            m_AwardList[i].transform.parent = null;
            GameObject.Destroy(m_AwardList[i]);
        }
        m_AwardList.Clear();
    }

    void RefreshAwardList()
    {
        ResetAwardList();

        // With no buy result the grid stays empty, but the panel position is still reset below.
        if (ssGiftPackageCfg.m_BuyResult != null)
        {
            for (int i = 0; i < ssGiftPackageCfg.m_BuyResult.bAwardInfoNum; ++i)
            {
                GameObject awardObj = GameObject.Instantiate(Resources.Load("UI/Normal/ItemBuyGiftResult")) as GameObject;
                awardObj.transform.parent = m_AwardGrid.transform;
                awardObj.transform.localScale = Vector3.one;
                awardObj.transform.localPosition = Vector3.zero;

                UIPanel panel = awardObj.GetComponent<UIPanel>();
                if (panel != null)
                {
                    // Removes any UIPanel that came with the prefab, so the item's widgets belong
                    // to the enclosing m_AwardPanel and its clipping.
                    NGUITools.Destroy(panel);
                }
                // Award i of astAwardInfoArray is paired with index i; bAwardInfoNum decides how
                // many entries are read.
                awardObj.GetComponent<ItemBuyGiftResult>().Init(ssGiftPackageCfg.m_BuyResult.astAwardInfoArray[i], i);

                m_AwardList.Add(awardObj);
            }

            m_AwardGrid.Reposition();
        }

        ResetAwardPanelStartPos();
    }

    public void ResetAwardPanelStartPos()
    {
        // The spring is disabled first so a running spring can't pull the panel away from the
        // position set below.
        m_AwardPanel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_AwardPanel.transform.localPosition = new Vector3(startAwardPanelX, -40.26123f, 0f);
        m_AwardPanel.clipRange = new Vector4(startAwardPanelX, m_AwardPanel.clipRange.y, m_AwardPanel.clipRange.z, m_AwardPanel.clipRange.w);
    }

    void OnButtonOK()
    {
        ViewGarage.Instance.SetUIState(m_BackTo);
    }

}
