/*
 * Shows the award list for one anniversary checkpoint, or the final award when the city index is
 * 0, as a single popup under the UI camera. Create destroys any earlier popup and stores the new
 * component in m_Instance. RebuildWidget then fills its grid and title and remembers the city
 * index that OnReceiveGift uses for the award request. Close releases the popup only when it is
 * the stored instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAnniversaryAward : MonoBehaviour {
	public UIGrid m_Grid;
	public UILabel m_Title;
	int mIndex;
	public string CityNameColor = "[FFFF00]";
    [HideInInspector]
    public static MenuAnniversaryAward m_Instance = null;
	List<ItemAnniversaryAward> m_ItemList = new List<ItemAnniversaryAward>();

	public void RebuildWidget(int CityIndex, uint AwardNum, Protocol.AwardInfo[] Awards) {
		mIndex = CityIndex;
        GameObject ao = null;
        ao = Resources.Load("UI/Normal/ItemAnniversaryAward") as GameObject;

		int tmp_Index = 0;
		Reset();
		// Reads Awards[0] to Awards[AwardNum - 1], so the array must hold at least AwardNum
		// entries.
		for (int i = 0; i < AwardNum; ++i) {
			GameObject go = GameObject.Instantiate(ao) as GameObject;
			go.transform.parent = m_Grid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			ItemAnniversaryAward item = go.GetComponent<ItemAnniversaryAward>();
			item.FillAwardItem(Awards[i]);
			
			m_ItemList.Add(item);
			
			++tmp_Index;
		}
				
		if (m_Grid) {
			m_Grid.Reposition();
			Vector3 tmpLocalPos = m_Grid.transform.localPosition;
			// Shifts the grid left by half its child count (integer division) to center it: 5
			// children with cellWidth 100 give x = -200.
			tmpLocalPos.x = -m_Grid.cellWidth * (m_Grid.transform.childCount / 2);
			m_Grid.transform.localPosition = tmpLocalPos;
		}
		
		if (CityIndex == 0) {
			if (ssAnniversaryData.gameInfoPara != null) {
				// The team rank starts at zero in the data and is shown starting from 1.
				m_Title.text = string.Format(Localization.instance.Get("AnniversaryFinalAward"), ssAnniversaryData.gameInfoPara.stSummaryInfo.dwTeamRank + 1);
			}
		}
		else {
			m_Title.text = string.Format(Localization.instance.Get("AnniversaryCityAward"), Localization.instance.Get("AnniversaryCity" + CityIndex));
		}
	}
	
	void Reset() {
		foreach (ItemAnniversaryAward item in m_ItemList) {
			if (item) {
				item.transform.parent = null;
			}
			GameObject.Destroy(item.gameObject);
		}
		
		m_ItemList.Clear();
	}
	
	public static void Create() {
        // Destroys any earlier popup first, so at most one is kept in m_Instance.
        ReleaseObject();

        Camera camera = ssGame.UICamera;
		if (null == camera) {
			return;
		}
		
		GameObject Parent = camera.gameObject;
        if (null != Parent)
        {
        	Object obj = Resources.Load("UI/Normal/MenuAnniversaryAward");
            GameObject GO = MonoBehaviour.Instantiate(obj) as GameObject;
            GO.transform.parent = Parent.transform;
            GO.transform.localPosition = new Vector3(0, 0, -29);
            GO.transform.localRotation = Quaternion.identity;
            GO.transform.localScale = Vector3.one;
			m_Instance = GO.GetComponent<MenuAnniversaryAward>();
        }
	}
	
	private static void ReleaseObject()
	{
	    if (null != m_Instance)
        {
            GameObject.Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
	}
    	
	public void OnReceiveGift() {
		// The request uses the stored city index minus one, so city 1 asks for award 0.
		ssAnniversaryData.ReqGetAnniversaryGameAward(mIndex - 1);
	}
	
	public void Close() {
		if (this == m_Instance) {
			ReleaseObject();
		}
	}
}
