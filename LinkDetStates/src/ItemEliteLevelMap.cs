/*
 * Shows one elite station on a map: Init records the station ID and the shared level data, then
 * Refresh draws one of two looks. A locked station gets its unlock value and a darkened icon; an
 * open station gets its free plays left, a live red point and a one-time unlock effect.
 */
using UnityEngine;

public class ItemEliteLevelMap : MonoBehaviour {

	public GameObject m_unLocked;
	public GameObject m_Locked;
	public GameObject m_unLockEffect;
	public GameObject m_BG;
	
	[HideInInspector]
	public uint dwStationID = 0;
	
	private ssBaseLevelData m_LevelData = null;
	
	void Awake() {
		
	}
	
	public void Init(Protocol.SingleStationCfg cfg) {
		dwStationID = cfg.dwStationID;
		m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();
		
		Refresh();
	}
	
	public void Refresh() {
		// When no config exists for the station nothing is changed, so the item keeps its previous
		// look.
		Protocol.SingleStationCfg cfg = m_LevelData.GetLevelCfg(dwStationID);
		if(null != cfg) {
			m_Locked.SetActiveRecursively(false);
			m_unLocked.SetActiveRecursively(false);
			m_unLockEffect.SetActiveRecursively(false);
			m_BG.transform.Find("LevelName").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref cfg.szTitle);
			
			if(!m_LevelData.IsLevelOpened(dwStationID)) {
				m_Locked.SetActiveRecursively(true);
				m_Locked.transform.Find("TimesRefit").GetComponent<UILabel>().text = cfg.dwUnlockValue.ToString(); 
				m_Locked.transform.Find("Label").GetComponent<UILabel>().text = Localization.instance.Get("EliteLevel_RefitDegree");
				m_BG.transform.Find("Icon").GetComponent<UISprite>().color = new Color(0.2f, 0.2f, 0.2f);
				m_BG.transform.Find("RedPoint").GetComponent<TweenScale>().enabled = false;
			} else {
				m_unLocked.SetActiveRecursively(true);
				m_unLocked.transform.Find("TimesLeft").GetComponent<UILabel>().text = m_LevelData.GetLeftFreePlayNum(dwStationID).ToString(); 
				m_BG.transform.Find("Icon").GetComponent<UISprite>().color = new Color(1, 1, 1);
				m_BG.transform.Find("RedPoint").GetComponent<TweenScale>().enabled = true;
				
				// The key joins the station ID and player ID, e.g. station 5 and player 42 give
				// "EliteLevel542"; once it is written, later refreshes skip the unlock effect.
				string key = "EliteLevel" + dwStationID.ToString() + ssPlayerInfo.ID.ToString();
				if(!PlayerPrefs.HasKey(key)) {
					m_unLockEffect.SetActiveRecursively(true);
					PlayerPrefs.SetInt(key, 1);
				}
			}
		}
	}
	
}
