using UnityEngine;
using Protocol;

/// <summary>
/// Item-race result screen: one row per racer in rank order with name, race time and the change
/// of the PVP score, the player's own row marked and his awards listed. From here the player goes
/// home or back to the item-race lobby.
/// </summary>
public class irMenuEndIR : MenuComponent<irMenuEndIR>
{
    /// <summary>Rows named "Rank1".."RankN" with children "Name", "Time", "Score", "Self".</summary>
    public GameObject m_RankList;
    public UILabel m_AwardLabel;

    /// <summary>
    /// Without a result or a rank list nothing is touched, so rows keep whatever the last rebuild
    /// drew.
    /// </summary>
    public override void RebuildWidget()
    {
        MulMatchMailInfo result = irItemRaceManager.Instance != null ? irItemRaceManager.Instance.MatchResult : null;
        if (result == null || m_RankList == null)
        {
            return;
        }
        // All rows are hidden first, so a rank with no racer stays hidden.
        foreach (Transform row in m_RankList.transform)
        {
            NGUITools.SetActive(row.gameObject, false);
        }
        string awards = string.Empty;
        for (int i = 0; i < result.bPlayerNum; ++i)
        {
            MulMathResult racer = result.astMulMathResult[i];
            // Rows are chosen by iRank, not by loop index. A racer whose rank has no row is
            // skipped, and two racers with the same rank share one row, the later one winning.
            Transform row = m_RankList.transform.Find("Rank" + racer.iRank);
            if (row == null)
            {
                continue;
            }
            NGUITools.SetActive(row.gameObject, true);
            bool self = racer.dwUID == ssPlayerInfo.ID;
            SetLabel(row, "Name", self ? ssPlayerInfo.NickName : RacerName(racer.dwUID));
            SetLabel(row, "Time", FormatTime(racer.dwRacerTime));
            // Zero and positive changes get a plus sign: 0 shows as +0, 12 as +12, and -5 as -5.
            SetLabel(row, "Score", (racer.iIntervalChange >= 0 ? "+" : string.Empty) + racer.iIntervalChange);
            Transform selfMark = row.Find("Self");
            if (selfMark != null)
            {
                NGUITools.SetActive(selfMark.gameObject, self);
            }
            if (self)
            {
                // Awards come only from the player's own row. If he is not among the racers, the
                // label is cleared.
                awards = DescribeAwards(racer);
            }
        }
        if (m_AwardLabel != null)
        {
            m_AwardLabel.text = awards;
        }
    }

    static string RacerName(uint uid)
    {
        ssVehicle vehicle = irItemRaceManager.Instance != null ? irItemRaceManager.Instance.GetPlayerByGUID(uid) : null;
        // An unknown UID falls back to its digits.
        return vehicle != null ? vehicle.VehicleName : uid.ToString();
    }

    /// <summary>Milliseconds as m:ss.cc.</summary>
    static string FormatTime(uint ms)
    {
        // Example: 83456 ms shows as 1:23.45. Hundredths are truncated and minutes are not capped.
        uint minutes = ms / 60000;
        uint seconds = (ms / 1000) % 60;
        uint hundredths = (ms / 10) % 100;
        return string.Format("{0}:{1:D2}.{2:D2}", minutes, seconds, hundredths);
    }

    static string DescribeAwards(MulMathResult racer)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < racer.bAwardNum; ++i)
        {
            int count;
            ENMAWARDCONTENTTYPE contentType;
            SSRes.THINGTYPE thingType;
            string typeName = ssUtil.GetAwardTypeAndCount(racer.astAwardInfo[i], out count, out contentType, out thingType);
            if (typeName == null)
            {
                continue;
            }
            if (sb.Length > 0)
            {
                // Entries are joined by two spaces, e.g. "A x3  B x1".
                sb.Append("  ");
            }
            sb.Append(typeName).Append(" x").Append(count);
        }
        return sb.ToString();
    }

    static void SetLabel(Transform row, string child, string text)
    {
        Transform t = row.Find(child);
        if (t != null)
        {
            UILabel label = t.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = text;
            }
        }
    }

    public void OnHome()
    {
        irItemRaceManager.LeaveGameToHome();
    }

    void OnAgain()
    {
        irItemRaceManager.LeaveGameToFriendIR();
    }
}
