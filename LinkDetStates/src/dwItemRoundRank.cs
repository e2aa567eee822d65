/*
 * Fills one row of a drift race result table from a Protocol.DriftEndGameResult. It names the row
 * after the rank, spawns a car item from dwItemPerfab under CarTrans, formats the finish time, and
 * picks one of three background variants from the two team flags.
 */
using System;
using UnityEngine;

public class dwItemRoundRank : MonoBehaviour
{
    public Transform BackGround;
    public Transform BGRankNum;
    public Transform CarTrans;
    public dwItem dwItemPerfab;
    public GameObject IconMyCar;
    public UILabel PlaceLabel;
    public UILabel ScoreLabel;
    public UILabel TimeLabel;

    public void FillData(bool bMyCar, bool bMyTeam, Protocol.DriftEndGameResult result)
    {
        base.name = result.dwRank.ToString();
        UIPanel component = base.gameObject.GetComponent<UIPanel>();
        if (component != null)
        {
            UnityEngine.Object.Destroy(component);
        }
        if (PlaceLabel != null)
        {
            this.PlaceLabel.text = result.dwRank.ToString();
        }
        if ((CarTrans != null) && (dwItemPerfab != null))
        {
           // Instantiate clones the prefab. The as-cast yields null if the clone is not a dwItem,
           // and the next check covers that case.
           dwItem item = UnityEngine.Object.Instantiate(this.dwItemPerfab) as dwItem;
            if (item != null)
            {
                ssUtil.Attach2Parent(item.transform, this.CarTrans);
                item.InitItem(result.dwDriftCarID, SSRes.THINGTYPE.THINGTYPEDRIFTCAR, 0, 0, false, 0, false, false, false, false);
            }
        }
        if (TimeLabel != null)
        {
            // dwFinishTime is divided by 1000 to get seconds. For example, 83456 becomes 83.456 s,
            // which gives 1 minute, 23 seconds and 45 hundredths; fractions are truncated, not
            // rounded.
            float finishSeconds = result.dwFinishTime / 1000f;
           int minutes = (int) (finishSeconds / 60f);
           int seconds = (int) (finishSeconds % 60f);
           int hundredths = (int) (((finishSeconds % 60f) - seconds) * 100f);
            TimeLabel.text = string.Format(Localization.instance.Get("dwRoundRankTime"), minutes, seconds, hundredths);
        }
        if (ScoreLabel != null)
        {
            ScoreLabel.text = result.dwScore.ToString();
        }
        if (BackGround != null)
        {
            // Exactly one background is active: MyCarBG for the player's own car, MyTeam for a
            // teammate, and EnermyTeam for the other side.
            ssUtil.SetObjActive(BackGround.Find("MyTeam"), bMyTeam && !bMyCar);
            ssUtil.SetObjActive(BackGround.Find("MyCarBG"), bMyTeam && bMyCar);
            ssUtil.SetObjActive(BackGround.Find("EnermyTeam"), !bMyTeam);
        }
        ssUtil.SetObjActive(IconMyCar, bMyTeam && bMyCar);
        // The rank-number background appears only for ranks of 3 or below.
        ssUtil.SetObjActive(BGRankNum, result.dwRank <= 3);
    }
}
