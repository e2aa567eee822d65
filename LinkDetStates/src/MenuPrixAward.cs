/*
 * Lists the full award table of the match selected in ssPrixData, with one row per award rank in a
 * grid. RebuildWidget destroys the previous rows. When the selected match ID is nonzero, it builds
 * a text row for each rank, joins that rank's awards into the row's label, and marks the rank
 * either with a sprite or with formatted text.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
public class MenuPrixAward : MenuComponent<MenuPrixAward>
{
    public UIGrid m_Grid;
    List<GameObject> m_ItemList = new List<GameObject>();

    public override void RebuildWidget()
    {
        // Destroy completes only at the end of the frame, so rows are detached first to keep them
        // out of the grid's children; already-destroyed rows convert to false and are not
        // detached.
        foreach (GameObject obj in m_ItemList)
        {
            if ((bool)obj)
            {
                obj.transform.parent = null;
            }
            GameObject.Destroy(obj);
        }
        m_ItemList.Clear();

            // An ID of 0 leaves the grid empty and skips Reposition.
            if (ssPrixData.m_CurrentSelectedMatchID != 0)
            {
                MatchInfo match = ssPrixData.m_MatchList[ssPrixData.m_CurrentSelectedMatchID].stMatchInfo;
                for (int i = 0; i < match.bAwardRankNum; ++i)
                {
                    MatchAwardInfo mAInfo = match.astMatchAwardInfo[i];
                    GameObject item = Instantiate(Resources.Load("UI/Prix/ItemPrixAwardText")) as GameObject;
                    item.name = i.ToString();
                    
                    item.transform.parent = m_Grid.transform;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;

                    m_ItemList.Add(item);

                    UILabel txtAward = item.transform.Find("Label").GetComponent<UILabel>();
                    UISprite spriteRank = item.transform.Find("Rank").GetComponent<UISprite>();
                    UILabel txtRank = item.transform.Find("RankText").GetComponent<UILabel>();
                    string text = string.Empty;
                    // Uses the same award text rules as the history rows, with wider spacing: item
                    // type 3 shows "forever" for -1 or an expiry string otherwise, and other
                    // awards show name and count.
                    for (int j = 0; j < mAInfo.bAwardNum; ++j)
                    {
                        AwardInfo aInfo = mAInfo.astAwardInfo[j];
                        int count = 0;
                        string name = ssUtil.GetAwardNameAndCount(aInfo, out count);
                        if (aInfo.stContent.stItemValue != null && aInfo.stContent.stItemValue.bItemType == 3)
                        {
                            if (aInfo.stContent.stItemValue.iItemValue == -1)
                            {
                                text += name + "(" + Localization.instance.Get("forever") + ")   ";
                            }
                            else
                            {
                                text += name + "(" + ssUtil.GetExpireString((uint)aInfo.stContent.stItemValue.iItemValue) + ")   ";
                            }
                        }
                        else
                        {
                            text += name + "  x" + count.ToString() + "    ";
                        }
                    }
                    txtAward.text = text;
                    // Indexes 0 to 2 use the sprites PrixRankA0 to PrixRankA2 and hide the text;
                    // from index 3 on, the sprite is hidden and the label shows the 1-based rank,
                    // so i = 3 prints 4.
                    if (i < 3)
                    {
                        spriteRank.spriteName = "PrixRankA" + i.ToString();
                        txtRank.gameObject.active = false;
                    }
                    else
                    {
                        spriteRank.gameObject.active = false;
                        txtRank.text = string.Format(Localization.instance.Get("PrixAwardRank"), (i + 1).ToString());
                    }
                }
                m_Grid.Reposition();
            }
        
        
    }

    void OnPrixAward()
    {
    }

}
