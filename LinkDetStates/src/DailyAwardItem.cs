/*
 * Shows one daily reward cell: writes the amount as "x" followed by the number, hides the red VIP
 * icon, then styles the cell by status.
 */
using UnityEngine;

public class DailyAwardItem : MonoBehaviour {

    public UILabel m_Money;

    public UISprite m_Mask1;
    public UISprite m_Mask2;

    public UISprite m_BG;

    public GameObject m_RedVipIcon;

    public void SetAwardStatus(DailyAwardStatus status, uint money)
    {
        m_Money.text = "x" + money.ToString();
        m_RedVipIcon.SetActiveRecursively(false);
        // Today's claimable reward swaps the background, hides both masks and shows the VIP icon
        // only for red VIPs. An accepted reward leaves the masks as they are, and any other status
        // hides them.
        switch (status)
        {
            case DailyAwardStatus.EDAS_TODAY_ACCEPT:
                m_BG.spriteName = "ShopBoard";
                m_Mask1.gameObject.active = false;
                m_Mask2.gameObject.active = false;
                if (ssVipData.IsRedVip())
                {
                    m_RedVipIcon.SetActiveRecursively(true);
                }
                break;
            case DailyAwardStatus.EDAS_ACCEPTED:
                break;
            default:
                m_Mask1.gameObject.active = false;
                m_Mask2.gameObject.active = false;
                break;
        }
    }
}
