/*
 * Shows one shared notice tip under a parent, the garage view by default, and removes it when
 * every requested display time has run out. Each call adds its seconds to m_TotalDispTime and
 * starts HideTips on the garage view, and HideTips subtracts the same seconds after waiting. While
 * a tip exists, later calls only extend its life, and their text is not shown.
 */
using UnityEngine;
using System.Collections;

public class MenuPopTips : MonoBehaviour
{
	static GameObject	m_PopTip;
	static float		m_TotalDispTime;
	
	
	static string		m_BaseTipPrefabPath = "UI/Normal/CommonNoticeTip";
	
	public static void ShowTips(string info,float dispWaitSec=2.0f,float positionZ=-1.0f,GameObject parent=null)
	{
		GameObject parentObj = null;
		if(parent != null)
			parentObj = parent;
		else
			parentObj = ViewGarage.Instance.gameObject;
		
		m_TotalDispTime += dispWaitSec;
		
		if(m_PopTip == null)
		{
			GameObject objPrefab = Resources.Load(m_BaseTipPrefabPath) as GameObject;
			if(null != objPrefab)
			{
				m_PopTip = NGUITools.AddChild(parentObj, objPrefab);
				if(null != m_PopTip)
				{
					NGUITools.SetLayer(m_PopTip,LayerMask.NameToLayer("UI2"));
							UILabel	labelInfo = m_PopTip.transform.FindChild("Label").GetComponent<UILabel>();
					m_PopTip.transform.localPosition = new Vector3(0.0f,0.0f,positionZ);
					m_PopTip.SetActive(true);
					labelInfo.text = info;
					ViewGarage.Instance.StartCoroutine(HideTips(dispWaitSec));
				}
			}
		}
		else
		{
			ViewGarage.Instance.StartCoroutine(HideTips(dispWaitSec));
		}
	}
	
	static IEnumerator HideTips(float dispWaitSec)
	{
		yield return new WaitForSeconds(dispWaitSec);
		m_TotalDispTime -= dispWaitSec;
		// Rounding absorbs float drift from the repeated adds and subtracts, so a sequence such as
		// 2.0 + 1.5 - 2.0 - 1.5 still counts as zero.
		if (System.Math.Round(m_TotalDispTime,2) <= 0.01f && m_PopTip != null)
		{
			m_TotalDispTime=0f;
			Destroy(m_PopTip);
		}
	}
}
