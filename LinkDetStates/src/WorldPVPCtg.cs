/*
 * Builds the world-PVP category list: one item per entry of ssWorldPVPData.m_WorldPVPCategory plus
 * an extra item named 1000, with every item's buttons sending their messages to this component.
 * Each category item's name holds its index, so OnSelect can map a clicked button back to its
 * category string. OnSelect stores that string in the static m_CurrentSelectedCategory and opens
 * the PVP room state. RebuildWidget throws away the previous items before building new ones.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class WorldPVPCtg : MenuComponent<WorldPVPCtg>
{
    public UIGrid m_Grid;

    List<GameObject> m_ItemList = new List<GameObject>();

    /// <summary>
    /// Static, so the chosen category outlives this menu instance and can be read without a
    /// reference to it.
    /// </summary>
    public static string m_CurrentSelectedCategory = string.Empty;

    public override void RebuildWidget()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            // Detaching comes first because Destroy only takes effect later in the frame;
            // otherwise the old items would still be grid children when Reposition runs.
            m_ItemList[i].transform.parent = null;
            GameObject.Destroy(m_ItemList[i]);
        }
        m_ItemList.Clear();
        for (int i = 0; i < ssWorldPVPData.m_WorldPVPCategory.Count; i++)
        {
            GameObject go = null;
            go = Instantiate(Resources.Load("UI/PVP/ItemWorldPVPCtg")) as GameObject;
            // OnSelect parses this index back from the name.
            go.name = i.ToString();
            go.transform.parent = m_Grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            UIButtonMessage[] uibs = go.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage u in uibs)
            {
                u.target = gameObject;
            }
            m_ItemList.Add(go);
            GameObject[] obj = new GameObject[3];
            //category这里是从0开始的
            obj[0] = go.transform.Find("0").gameObject;
            obj[1] = go.transform.Find("1").gameObject;
            obj[2] = go.transform.Find("2").gameObject;
            // Only the child whose name equals the item index stays active, e.g. item 1 shows
            // child "1" and hides "0" and "2"; an index of 3 or more hides all three.
            for(int j=0;j<3;j++)
            {
                if(i==j)
                {
                    obj[j].SetActiveRecursively(true);
                }
                else
                {
                    obj[j].SetActiveRecursively(false);
                }
            }
        }
        //小朋友模式（这个里面是1000）
        GameObject g = Instantiate(Resources.Load("UI/PVP/ItemWorldPVPCtg")) as GameObject;
        // This extra item hides children 0 and 1 and leaves child 2 as the prefab has it.
        g.name = "1000";
        g.transform.parent = m_Grid.transform;
        g.transform.localScale = Vector3.one;
        GameObject ctg0 = g.transform.Find("0").gameObject;
        GameObject ctg1 = g.transform.Find("1").gameObject;
        ctg0.SetActiveRecursively(false);
        ctg1.SetActiveRecursively(false);
        //小朋友模式
        m_ItemList.Add(g);
        m_Grid.Reposition();
    }

    void OnSelect(GameObject sender)
    {
        //Transform name的index是ssWorldPVPData.m_WorldPVPCategory的index
        int index=int.Parse(sender.transform.parent.name);
        m_CurrentSelectedCategory = ssWorldPVPData.m_WorldPVPCategory[index];
        ssPlayerInfo.m_RaceMode = GameMode.GM_PVP;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_ROOM);
    }
}
