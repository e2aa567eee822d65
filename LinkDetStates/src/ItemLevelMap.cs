using UnityEngine;
using Protocol;

/// <summary>
/// One station point on the level map: its title, the stars earned, and whether it is locked. The
/// station right after the latest unlocked one can be opened with keys once that one is passed
/// (m_bNeedKey); the key count is then shown.
/// </summary>
public class ItemLevelMap : MonoBehaviour
{
    public UILabel m_Title;
    public GameObject[] m_Stars;
    public GameObject m_Lock;
    public GameObject m_Key;
    public UILabel m_KeyNum;

    [HideInInspector]
    public uint dwStationID;
    [HideInInspector]
    public bool m_bNeedKey;

    public void Init(SingleStationCfg stationCfg)
    {
        if (stationCfg == null)
        {
            return;
        }
        dwStationID = stationCfg.dwStationID;
        ssBaseLevelData levelData = LevelDataFactory.Instance().GetLevelDataObj();
        if (levelData == null)
        {
            return;
        }
        bool opened = levelData.IsLevelOpened(dwStationID);
        uint latest = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID;
        m_bNeedKey = !opened && stationCfg.wKeyNum > 0 && dwStationID == latest + 1 && levelData.IsLevelPassed(latest);

        if (m_Title != null)
        {
            m_Title.text = StringUtility.UTF8BytesToString(ref stationCfg.szTitle);
        }
        byte rate = levelData.GetRateRecord(dwStationID);
        if (m_Stars != null)
        {
            for (int i = 0; i < m_Stars.Length; ++i)
            {
                if (m_Stars[i] != null)
                {
                    NGUITools.SetActive(m_Stars[i], opened && i < rate);
                }
            }
        }
        if (m_Lock != null)
        {
            NGUITools.SetActive(m_Lock, !opened);
        }
        if (m_Key != null)
        {
            NGUITools.SetActive(m_Key, m_bNeedKey);
        }
        if (m_KeyNum != null)
        {
            m_KeyNum.text = stationCfg.wKeyNum.ToString();
        }
    }
}
