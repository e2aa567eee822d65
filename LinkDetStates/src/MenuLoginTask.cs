/*
 * Shows the accumulated-login gold task. OnShowLoginAward stores the server parameters, has
 * SetAward mark each day slot as already taken, today's, or still waiting, and swaps the title
 * layout for red-VIP players. OnReceiveAward finishes the current task, takes the gold total from
 * the stored parameters and destroys the menu after a short delay.
 */
using UnityEngine;

public class MenuLoginTask : MenuComponent<MenuLoginTask>
{
    public DailyAwardItem[] Award;

    public UIButton receiveBtn;

    public GameObject m_FlyAnim;

    public GameObject m_RedVipTitle;

    public GameObject m_TitleText;

    public GameObject m_BottomNormal;

    public GameObject m_BottomVIP;

    /// <summary>
    /// Set by OnShowLoginAward; SetAward and OnReceiveAward read it, so that call has to come
    /// first.
    /// </summary>
    private Protocol.CSResGetAccLoginTaskInfoPara paraAward;

    public override void RebuildWidget()
    {
        this.m_BottomVIP.SetActiveRecursively(false);
        this.m_BottomNormal.SetActiveRecursively(true);
    }

    private void SetAward(int index)
    {
        int awardCount = this.Award.Length;
        // Only min(slot count, bDayNum) slots are set. With 7 slots, bDayNum 5 and index 2, slots
        // 0 and 1 are accepted, slot 2 is today, slots 3 and 4 are waiting, and slots 5 and 6 are
        // left untouched.
        for (int i = 0; i < Mathf.Min(awardCount, (int)this.paraAward.bDayNum); i++)
        {
            if (i < index)
            {
                this.Award[i].SetAwardStatus(DailyAwardStatus.EDAS_ACCEPTED, this.paraAward.DayAwardGold[i]);
            }
            else if (i == index)
            {
                this.Award[i].SetAwardStatus(DailyAwardStatus.EDAS_TODAY_ACCEPT, this.paraAward.DayAwardGold[i]);
            }
            else
            {
                this.Award[i].SetAwardStatus(DailyAwardStatus.EDAS_WAIT_ACCEPTED, this.paraAward.DayAwardGold[i]);
            }
        }
    }

    public void OnShowLoginAward(Protocol.CSResGetAccLoginTaskInfoPara para)
    {
        this.Visable(true);
        this.paraAward = para;
        this.SetAward((int)para.bCurAwardIdx);
        if (ssVipData.IsRedVip())
        {
            this.m_RedVipTitle.SetActiveRecursively(true);
            // The title shifts left to make room for the red-VIP line, which shows bQQVipGlodAward
            // through the localized format string.
            this.m_TitleText.transform.localPosition = new Vector3(-52f, 267f, -3f);
            int bQQVipGlodAward = (int)this.paraAward.bQQVipGlodAward;
            string text = string.Format(Localization.instance.Get("RedVip_LoginTaskTit"), bQQVipGlodAward);
            this.m_RedVipTitle.transform.FindChild("showStr").GetComponent<UILabel>().text = text;
        }
        else
        {
            this.m_RedVipTitle.SetActiveRecursively(false);
            this.m_TitleText.transform.localPosition = new Vector3(-2f, 267f, -3f);
        }
    }

    private void OnReceiveAward()
    {
        if (ssPlayerInfo.HasChangeWorld)
        {
            ssPlayerInfo.Instance.FinishCurrentADTask();
        }
        else
        {
            ssPlayerInfo.Instance.FinishCurrentTask();
        }
        // Gold is overwritten with the server-sent total, not incremented.
        ssPlayerInfo.Gold = (int)this.paraAward.dwCurTotalGold;
        ssUtil.SafeDestroy(base.gameObject, 0.2f);
        MenuComponent<MenuTopNav>.Instance.ScrollMoney(ssPlayerInfo.Gold);
        // The object lives another 0.2 seconds before it is destroyed, so the button is disabled
        // to keep it from being pressed again in that time.
        this.receiveBtn.isEnabled = false;
    }
}
