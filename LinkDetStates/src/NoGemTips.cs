/*
 * Chooses one suggestion to show when the player has no gem, checked in order: an enterable elite
 * level, then an affordable lottery draw, then the shop. OnEnable picks the suggestion and its
 * texts and stores it in m_type. The button handler then opens the matching garage screen.
 */
using UnityEngine;

public class NoGemTips : MonoBehaviour
{
    public UILabel m_uiTips;
    public UILabel m_uiButtonText;

    enum EnterType
    {
        EliteLevel,
        Praying,
        Classic,
    }

    /// <summary>
    /// Set by each OnEnable; the button handler reads it.
    /// </summary>
    private EnterType m_type;
    /// <summary>
    /// The first elite level found enterable; the button handler does not read it.
    /// </summary>
    private uint m_levelId;

    void OnEnable()
    {
        bool canEnterEliteLevel = false;
        bool canPraying = false;

        System.Collections.Generic.List<uint> collectionLevel;

        // Elite levels are looked up for the selected notch type plus one.
        ssUtil.GetLevelIDList(LevelDataFactory.LevelType.LevelTypeElite, (uint)GemsDataManager.Instance.m_curSelNotchType + 1, out collectionLevel);
        Protocol.LotteryDrawInfo lotteryInfo = ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.em_LotteryType_FreeKeyList4);
        if (lotteryInfo != null)
        {
            // Since && binds tighter than ||, each clause is one currency: a draw is affordable
            // when any cost above zero is covered by the player's gold, luck points or trophies.
            if (lotteryInfo.dwConsumeGold > 0 && ssPlayerInfo.Gold >= lotteryInfo.dwConsumeGold ||
                lotteryInfo.dwConsumeLuckPoint > 0 && ssPlayerInfo.Point >= lotteryInfo.dwConsumeLuckPoint ||
                lotteryInfo.dwConsumeTrophy > 0 && ssPlayerInfo.Trophy >= lotteryInfo.dwConsumeTrophy)
            {
                canPraying = true;
            }
        }

        // Stops at the first elite level the player can enter.
        for (int i = 0; i < collectionLevel.Count; i++)
        {
            if (ssUtil.CanEnterLevelInfo(LevelDataFactory.LevelType.LevelTypeElite, collectionLevel[i]))
            {
                canEnterEliteLevel = true;
                m_levelId = collectionLevel[i];
                break;
            }
        }

        if (canEnterEliteLevel)
        {
            m_uiTips.text = Localization.instance.Get("GemNoGemTips_1");
            m_uiButtonText.text = Localization.instance.Get("GemNoGemBtnText_1");
            m_type = EnterType.EliteLevel;
        }
        else if (canPraying)
        {
            m_uiTips.text = Localization.instance.Get("GemNoGemTips_2");
            m_uiButtonText.text = Localization.instance.Get("GemNoGemBtnText_2");
            m_type = EnterType.Praying;
        }
        else
        {
            m_uiTips.text = Localization.instance.Get("GemNoGemTips_3");
            m_uiButtonText.text = Localization.instance.Get("GemNoGemBtnText_3");
            m_type = EnterType.Classic;
        }
    }

    /// <summary>
    /// Each target records or resets what the destination menu needs before the garage state
    /// changes: return state for elite levels and the shop, Normal state for the gem lottery.
    /// </summary>
    void OnNoGemTipsBtn()
    {
        switch (m_type)
        {
            case EnterType.EliteLevel:
                MenuLevelTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_ELITE_LEVEL);
                break;
            case EnterType.Praying:
                MenuGemLottery.Instance.m_State = MenuGemLottery.State.Normal;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.GEM_LOTTERY);
                break;
            case EnterType.Classic:
                MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHOP);
                break;
            default:
                break;
        }
    }
}
