/*
 * A pop-up that describes one car skill at a given level: a shared description plus detail text
 * filled from that skill level's config. Create destroys the previous pop-up, instantiates the
 * prefab under the UI camera and fills it straight away. OnClose releases it only if it is the
 * tracked instance.
 */
using System;
using UnityEngine;

public class dwMenuCarSkillInfo : MonoBehaviour
{
	public UILabel m_commonDesc;
	public UILabel m_detailDesc;

	////////////////////////////////////////////////
	// Create/Destroy
	////////////////////////////////////////////////
	[HideInInspector]
	static dwMenuCarSkillInfo m_Instance = null;
	
	public static void Create(uint _carItemID, uint _skillID, ushort _skillLevel)
	{
		ReleaseObject();
		
		Camera UICamera = ssGame.UICamera;
		if (null == UICamera)
		{
			return;
		}
		
		GameObject UIRoot = UICamera.gameObject;
		if (null != UIRoot)
		{
			GameObject Object = Instantiate(Resources.Load("UI/DriftWorld/dwMenuCarSkillInfo")) as GameObject;
			Object.transform.parent = UIRoot.transform;
			Object.transform.localPosition = new Vector3(0.0f, 0.0f, -40.0f);
			Object.transform.localRotation = Quaternion.identity;
			Object.transform.localScale = Vector3.one;
			
			m_Instance = Object.GetComponent<dwMenuCarSkillInfo>();
			if (null != m_Instance)
			{
				m_Instance.RefreshSkillInfo(_carItemID, _skillID, _skillLevel);
			}
		}
	}

	void RefreshSkillInfo(uint _carItemID, uint _skillID, ushort _skillLevel)
	{
		// common desc
		m_commonDesc.text = Localization.instance.Get("dwSkillCommonDesc_" + _skillID);
		
		// attr value cfg
		SSRes.DriftCarSkillAttrValue skillAttrValueCfg = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(_carItemID, _skillID, _skillLevel);
		// Without a level config the detail label keeps its prefab text. The detail joins two
		// localized formats: the first key is per skill and takes attribute value 1, the second is
		// shared and takes attribute value 2.
		if (null != skillAttrValueCfg)
		{
			m_detailDesc.text = string.Format(Localization.instance.Get("dwSkillDetailDesc1_" + _skillID), skillAttrValueCfg.dwAttrValue1Show) + 
								string.Format(Localization.instance.Get("dwSkillDetailDesc2"),			   skillAttrValueCfg.dwAttrValue2Show);
		}

	}

	private static void ReleaseObject()
	{
		if (null != m_Instance)
		{
			Destroy(m_Instance.gameObject);
			m_Instance = null;
		}
	}
	
	void OnClose()
	{
		if (this == m_Instance)
		{
			ReleaseObject();
		}
	}
}
