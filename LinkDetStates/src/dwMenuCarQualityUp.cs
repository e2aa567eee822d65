/*
 * A pop-up that compares a drift car before and after a quality increase: icons at the previous
 * and current quality, old and new combat power, attribute changes, and any skill the new quality
 * enables. Create destroys any existing pop-up, instantiates the prefab under the UI camera,
 * stores the car instance ID and runs the refresh, which plays a sound and fills each section. The
 * old side comes from the statics m_oldCombat and m_oldTotalPerformAttr, which are read during
 * Create and so need their values beforehand. The current side is read from dwPlayerDriftCarMgr.
 * Only the instance tracked in m_Instance is kept.
 */
using System;
using UnityEngine;

public class dwMenuCarQualityUp : MonoBehaviour
{
	public GameObject m_goCarOld;
	public GameObject m_goCarCur;
	public UILabel m_labelCombatOld;
	public UILabel m_labelCombatCur;
	
	public GameObject[] m_Attributes;

	// Skill Info
	public GameObject m_goSkill;
	public UILabel m_labelSkillName;
	public UISprite m_spriteSkillIcon;
	public UILabel m_labelSkillDesc;

	// BG
	public GameObject m_goBGWithSkill;
	public GameObject m_goBGWithoutSkill;

	// Audio
	public AudioClip m_audioClip;

	////////////////////////////////////////////////
	// Params
	////////////////////////////////////////////////
	private ulong m_instanceID;

	// Combat
	public static uint m_oldCombat;

	// Attribute
	public static SSRes.DriftCarPerformAttr m_oldTotalPerformAttr;

	////////////////////////////////////////////////
	// Create/Destroy
	////////////////////////////////////////////////
	[HideInInspector]
	private static dwMenuCarQualityUp m_Instance = null;
	
	/// <summary>
	/// Returns without creating anything if there is no UI camera, but any earlier pop-up has
	/// already been destroyed by then.
	/// </summary>
	public static void Create(ulong _instanceID)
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
			GameObject Object = Instantiate(Resources.Load("UI/DriftWorld/dwMenuCarQualityUp")) as GameObject;
			Object.transform.parent = UIRoot.transform;
			Object.transform.localPosition = new Vector3(0.0f, 0.0f, -40.0f);
			Object.transform.localRotation = Quaternion.identity;
			Object.transform.localScale = Vector3.one;
			
			m_Instance = Object.GetComponent<dwMenuCarQualityUp>();
			if (null != m_Instance)
			{
				// The instance ID must be stored before the refresh, because every refresh step
				// queries by it.
				m_Instance.m_instanceID = _instanceID;
				m_Instance.RefreshQualityUpInfo();
			}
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
		// Only the pop-up that m_Instance points to releases itself; any other copy does nothing
		// here.
		if (this == m_Instance)
		{
			ReleaseObject();
		}
	}

	void RefreshQualityUpInfo()
	{
		NGUITools.PlaySound(m_audioClip);
		RefreshCarInfo();
		RefreshAttributes();
		RefreshSkillInfo();
	}

	void RefreshCarInfo()
	{
		Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_instanceID);
		if (null != carInfo)
		{
			// Old Car
			dwItem itemOld = m_goCarOld.GetComponent<dwItem>();
			if (null != itemOld)
			{
				// The old icon uses the stored quality minus one, since the car data already holds
				// the raised quality; both icons show the same level.
				itemOld.InitItem(carInfo.dwCarID, SSRes.THINGTYPE.SSCOMMODITY_DRIFT_WORLD_CAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(m_instanceID), false, (byte)(carInfo.bCarQuality - 1), false, false, false);
			}
			
			// Current Car
			dwItem itemCur = m_goCarCur.GetComponent<dwItem>();
			if (null != itemCur)
			{
				itemCur.InitItem(carInfo.dwCarID, SSRes.THINGTYPE.SSCOMMODITY_DRIFT_WORLD_CAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(m_instanceID), false, carInfo.bCarQuality, false, false, false);
			}
		}
		
		// Combat
		m_labelCombatOld.text = m_oldCombat.ToString();
		m_labelCombatCur.text = dwPlayerDriftCarMgr.GetCarCombat(m_instanceID).ToString();
	}
	
	void RefreshAttributes()
	{
		// hide all AttrbutesPanel first
		for (int i = 0; i < m_Attributes.Length; ++i)
		{
			// Every attribute row is hidden first, so rows that RefreshAttribute does not fill
			// stay hidden.
			m_Attributes[i].SetActiveRecursively(false);
		}

		Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_instanceID);
		if (null != carInfo)
		{
			// old with old level
			SSRes.DriftCarPerformAttr curPerformAttr = dwDriftCarQualityCfg.GetDriftCarPerformAttr(carInfo.dwCarID, carInfo.bCarQuality - 1u);

			// old with new level
			SSRes.DriftCarPerformAttr newPerformAttr = dwDriftCarQualityCfg.GetDriftCarPerformAttr(carInfo.dwCarID, carInfo.bCarQuality);

			// The stored old total and the per-quality attributes for the previous and current
			// quality go to dwMenuPartsUpgrade.RefreshAttribute; if either quality's attributes
			// are missing, all rows stay hidden.
			if (null != curPerformAttr && null != newPerformAttr)
			{
				dwMenuPartsUpgrade.RefreshAttribute(m_Attributes, m_oldTotalPerformAttr, curPerformAttr, newPerformAttr);
			}
		}
	}

	void RefreshSkillInfo()
	{
		// hide first
		m_goSkill.SetActiveRecursively(false);
		// The with-skill background is hidden up front and the without-skill one is left as it is,
		// so a car with no enabled skill keeps the plain background.
		m_goBGWithSkill.SetActiveRecursively(false);

		Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(m_instanceID);
		if (null != carInfo)
		{
			// check have skill or not
			SSRes.DriftCarQuality driftCarQuality = dwDriftCarQualityCfg.GetDriftCarQuality(carInfo.dwCarID, carInfo.bCarQuality);
			// A skill ID of zero means the new quality enables no skill. The ID also serves as the
			// icon sprite name and as the suffix of the description localization key.
			if (null != driftCarQuality && driftCarQuality.dwEnableSkillID > 0)
			{
				// show skill info
				m_goSkill.SetActiveRecursively(true);
				
				// icon
				m_spriteSkillIcon.spriteName = driftCarQuality.dwEnableSkillID.ToString();
				m_spriteSkillIcon.MakePixelPerfect();
				
				// name
				m_labelSkillName.text = dwDriftCarQualityCfg.GetSkillName(carInfo.dwCarID, driftCarQuality.dwEnableSkillID);

				// desc
				m_labelSkillDesc.text = Localization.instance.Get("dwSkillCommonDesc_" + driftCarQuality.dwEnableSkillID);

				// change bg
				m_goBGWithoutSkill.SetActiveRecursively(false);
				m_goBGWithSkill.SetActiveRecursively(true);
			}
		}
	}
}
