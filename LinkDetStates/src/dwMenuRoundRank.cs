/*
 * End-of-round score board for a drift match. FillData builds one dwItemRoundRank row per car for
 * each side from a CSResDriftEndRound reply, shows both team totals and toggles the win or failure
 * marker by bResult. OnOk hands control back to the IViewGameEndDrift module, which hides this
 * view and shows the end-round view.
 */
using UnityEngine;
using Protocol;
using ProtoBuf;

public class dwMenuRoundRank : MenuComponent<dwMenuRoundRank> {

    public dwItemRoundRank ItemRoundRankPerfab;

    public UILabel MyTotalScore;
    public UILabel EnermyTotalScore;

    public UIGrid MyItemGrid;
    public UIGrid EnermyItemGrid;

    public Transform WinTrans;
    public Transform FailureTrans;

    public override void RebuildWidget()
    {
        
    }

    public void OnOk()
    {
        IViewGameEndDrift module = GamePub.GetInstance().GetModule<IViewGameEndDrift>();
        if (module != null)
        {
            module.ShowMenuRank(false);
            module.ShowMenuEndRound(true);
        }
    }

    public void FillData(CSResDriftEndRound para)
    {
        if (ItemRoundRankPerfab != null)
        {
            if (MyItemGrid != null)
            {
                // The row count comes from bMyCarNum, so astMyDriftGameResult must hold at least
                // that many entries.
                for (int i = 0; i < (int)para.bMyCarNum; i++)
                {
                    // 创建一个实体
                    dwItemRoundRank target = Instantiate(ItemRoundRankPerfab) as dwItemRoundRank;
                    if (target != null)
                    {
                        // Only the first row on my side is flagged as my own car, while every row
                        // on my side gets true for the team flag.
                        target.FillData(i == 0, true,para.astMyDriftGameResult[i]);
                        // Rows are appended to the grid and nothing already in it is removed, so a
                        // second FillData adds another set.
                        ssUtil.Attach2Parent(target.transform, MyItemGrid.transform);
                    }
                }
                // 重新
                MyItemGrid.Reposition();
            }
            if (EnermyItemGrid != null)
            {
                for (int i = 0; i < (int)para.bRivalCarNum; i++)
                {
                    // 创建一个实体
                    dwItemRoundRank target = Instantiate(ItemRoundRankPerfab) as dwItemRoundRank;
                    if (target != null)
                    {
                        // Rival rows are never flagged as my car or my team.
                        target.FillData(false, false, para.astRivalDriftGameResult[i]);
                        ssUtil.Attach2Parent(target.transform, EnermyItemGrid.transform);
                    }
                }
                // 重新
                EnermyItemGrid.Reposition();
            }
        }
        if (MyTotalScore != null)
        {
            MyTotalScore.text = para.dwMyTeamTotalScore.ToString();
        }
        if (EnermyTotalScore != null)
        {
            EnermyTotalScore.text = para.dwRivalTeamTotalScore.ToString();
        }

        // Any non-zero bResult counts as a win; exactly one of the two markers is active.
        ssUtil.SetObjActive(WinTrans, para.bResult != 0);
        ssUtil.SetObjActive(FailureTrans, para.bResult == 0);
    }

    /// <summary>
    /// Builds a single row without attaching it to a grid; returns null if the prefab is unset or
    /// the instance is not a dwItemRoundRank.
    /// </summary>
    private dwItemRoundRank CreateItemRoundRank(bool bMyCar,bool bMyTeam, DriftEndGameResult result)
    {
        if (ItemRoundRankPerfab != null)
        {
            // 创建一个实体
            dwItemRoundRank target = Instantiate(ItemRoundRankPerfab) as dwItemRoundRank;
            if (target != null)
            {
                target.FillData(bMyCar, bMyTeam, result);
                return target;
            }
        }

        return null;
    }


}
