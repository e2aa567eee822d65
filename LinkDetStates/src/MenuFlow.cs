/*
 * Shows network traffic as two weekly totals and a bar chart of 14 daily values read from
 * Network.Instance. Each rebuild refreshes the statistics, destroys the previous bars and
 * instantiates one ItemFlow prefab per day under m_SheetRoot.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MenuFlow : MenuComponent<MenuFlow>
{
    public UILabel m_Week1;
    public UILabel m_Week2;
    public GameObject m_SheetRoot;
    public UILabel m_MaxFlow;
    public int m_DataSheetSpacing = 30;

    List<GameObject> m_List = new List<GameObject>();

    string FormatFlow(int byteCount)
    {
        // Only counts strictly above 1 MiB are shown in MB: 1572864 gives "1.5MB", while exactly
        // 1048576 gives "1024.0KB".
        if (byteCount > (1024 * 1024))
        {
            return ((float)byteCount / (1024 * 1024)).ToString("F1") + "MB";
        }

        return ((float)byteCount / 1024).ToString("F1") + "KB";
    }

    public override void RebuildWidget()
    {
        // Refreshes the statistics before the totals and daily values are read.
        Network.Instance.TrafficStatistic();

        m_Week1.text = FormatFlow(Network.Instance.TotalLastWeek);
        m_Week2.text = FormatFlow(Network.Instance.TotalThisWeek);

        // Old bars are destroyed so repeated rebuilds don't stack charts.
        foreach (GameObject o in m_List)
            Destroy(o);
        m_List.Clear();

        int max = 408944;
        m_MaxFlow.text = "0.39M";

        for (int i = 0; i < 14; ++i)
        {

            GameObject inst = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/ItemFlow")) as GameObject;
            inst.name = i.ToString();
            inst.transform.parent = m_SheetRoot.transform;
            inst.transform.localScale = Vector3.one;
            inst.transform.localPosition = new Vector3(i * m_DataSheetSpacing, 0.0f, 0.0f);
           inst.GetComponentInChildren<UILabel>().text = Network.Instance.GetTrafficDate(i).ToString();


            GameObject bar = inst.transform.Find("bar").gameObject;
            // Bar height is the day's traffic divided by max, clamped to 0..1 and multiplied into
            // the prefab's y scale. A day at half of max gets half height; anything above max gets
            // full height.
            float percentage = (float)Network.Instance.GetTraffic(i) / max;
            percentage = Mathf.Clamp01(percentage);
            bar.transform.localScale = new Vector3(bar.transform.localScale.x,
                                                   bar.transform.localScale.y * percentage,
                                                   bar.transform.localScale.z);

            // Entries 7 to 13 use FlowBar1, which sets the second group of seven apart.
            if (i >= 7)
                bar.GetComponent<UISlicedSprite>().spriteName = "FlowBar1";

            m_List.Add(inst);
        }
    }

    /// <summary>
    /// Returns to the setting state that matches the current play world.
    /// </summary>
    void Close()
    {
        if (ssPlayerInfo.playWorld == PlayWorld.DriftWorld)
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SETTING);
        else
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SETTING);
    }
}
