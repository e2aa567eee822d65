/*
 * Rebuilds the honor panel from MenuPlayerInfo.m_PlayerInfo. It sets the medal class group and the
 * honor total, then destroys the rows left from the previous rebuild. It then spawns one ItemHonor
 * row per match record under m_Grid, fills its labels and flag, and lays the grid out once at the
 * end. m_ItemList holds the spawned rows between rebuilds so the next call can remove them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MenuPrixHonor : MenuComponent<MenuPrixHonor>
{
    public UIGrid m_Grid;
    public GameObjectGroup m_MedalClass;
    public UILabel m_HonorNum;
    public GameObject m_Tips;

    private List<GameObject> m_ItemList = new List<GameObject>();

    public override void RebuildWidget()
    {
        // Picks the group child named "Class" plus the title ID, e.g. title 2 selects "Class2".
        m_MedalClass.SetCurrent("Class" + MenuPlayerInfo.m_PlayerInfo.bMatchHonorTitleID.ToString());
        m_HonorNum.text = MenuPlayerInfo.m_PlayerInfo.dwMatchHonor.ToString();

        // 清空列表
        foreach (GameObject o in m_ItemList)
        {
            // Unity's bool conversion is false for an already destroyed object, so only live rows
            // are detached, while Destroy is still called for every entry.
            if (o)
            {
                o.transform.parent = null; // 以防OnDestroy事件在Detachm之前
            }
            UnityEngine.GameObject.Destroy(o);
        }
        // Emptied after destroying so the next rebuild does not try to destroy the same rows
        // again.
        m_ItemList.Clear();

        Protocol.PlayerMatchRecordArray stPlayerMatchRecordArray = MenuPlayerInfo.m_PlayerInfo.stPlayerMatchRecordArray;
        // This method only hides the tips when there is at least one record and never shows them
        // again.
        if (stPlayerMatchRecordArray.bNum > 0)
        {
            m_Tips.SetActiveRecursively(false);
        }

        // 添加荣誉信息
        for (int n = 0; n < stPlayerMatchRecordArray.bNum; ++n)
        {
            GameObject go = UnityEngine.Object.Instantiate(Resources.Load("UI/Prix/ItemHonor")) as GameObject;
            go.name = n.ToString();
            go.transform.parent = m_Grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            UIButtonMessage[] ubs = go.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage ub in ubs)
            {
                // Button messages in the row are sent to this component.
                ub.target = this.gameObject;
            }

            m_ItemList.Add(go);

            UILabel name = go.transform.Find("Name").GetComponent<UILabel>();
            UILabel crownNum0 = go.transform.Find("Crown/0").GetComponent<UILabel>();
            UILabel crownNum1 = go.transform.Find("Crown/1").GetComponent<UILabel>();
            UILabel crownNum2 = go.transform.Find("Crown/2").GetComponent<UILabel>();
            UILabel bestResult = go.transform.Find("His1").GetComponent<UILabel>();

            Protocol.PlayerMatchRecord stMatchRecord = stPlayerMatchRecordArray.astMatchRecord[n];

            // The localization key is built from the match ID, e.g. match 2 reads "MatchName_2".
            name.text = Localization.instance.Get("MatchName_" + stMatchRecord.dwMatchID.ToString());
            bestResult.text = string.Format(Localization.instance.Get("PrixHonerBestScore"),stMatchRecord.ullEnlareBestScore.ToString());
            crownNum0.text = stMatchRecord.dwRank1Count.ToString();
            crownNum1.text = stMatchRecord.dwRank2Count.ToString();
            crownNum2.text = stMatchRecord.dwRank3Count.ToString();


            uint matchID = stMatchRecord.dwMatchID;
            // Only match IDs 1, 2 and 3 have their own flag prefab; any other ID falls back to
            // 100, e.g. ID 7 loads "UI/Prix/PrixFlag100".
            if (matchID != 3 &&
                matchID != 2 &&
                matchID != 1)
            {
                matchID = 100;
            }
            GameObject flagObj = UnityEngine.Object.Instantiate(Resources.Load("UI/Prix/PrixFlag" + matchID.ToString())) as GameObject;
            flagObj.transform.parent = go.transform.Find("FlagRoot");
            flagObj.transform.localPosition = Vector3.zero;
            flagObj.transform.localScale = Vector3.one;


        }
        // Called once, after every row has been parented, so the layout includes all rows.
        m_Grid.Reposition();
    }
}
