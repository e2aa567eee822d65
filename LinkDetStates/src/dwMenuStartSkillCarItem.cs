/*
 * Draws one car row on the start-skill screen. InitCarItem stores the car's protocol data, loads
 * its icon by car ID and hides every icon and effect. ReleaseSkill flashes the release effect and,
 * for every effect of every skill the car holds, builds a SkillItem and sends it to the screen's
 * AddStrikedSkillByPos. Positive skills land on the car's own team and all others on the opposing
 * team. The screen collects these hits in the target rows, and ShowSkillIcon then fills the icon
 * slots from them and hides any unused slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class dwMenuStartSkillCarItem : MonoBehaviour {

	public UITexture			CarIcon;
	public GameObject		ReleaseSkillEffect;
	public GameObject		PositiveStrikedEffect;
	public GameObject		NegativeStrikedEffect;
	public dwMenuStartSkillItem[]	ListSkillItem;
	public GameObject		goSpecialBG;
	public Color			PositiveColor;
	public Color			NegativeColor;
	/// <summary>
	/// Holds this car's protocol data from InitCarItem; ReleaseSkill reads its skills and effects.
	/// </summary>
	private Protocol.DriftCarParam	stDriftCarParam;
	/// <summary>
	/// Holds the hits landed on this car during the current turn; the screen clears it before each
	/// release.
	/// </summary>
	List<SkillItem>			listStrikedSkill = new List<SkillItem>();
	bool					IsMyTeam;

	/// <summary>
	/// Holds one hit: the skill's ID and the value shown next to its icon.
	/// </summary>
	public class SkillItem
	{
		public uint			SkillID;
		public uint			SkilltValue;

		public SkillItem()
		{
			SkillID = 0;
			SkilltValue = 0;
		}
	}
	

	public void InitCarItem(int Index, Protocol.DriftCarParam _stDriftCarParam, bool bMyTeam)
	{
		stDriftCarParam = _stDriftCarParam;
		// The texture is loaded from a Resources path built from the car ID; "as Texture" yields
		// null when the asset is missing or is not a texture.
		CarIcon.mainTexture = Resources.Load("UI/ID_dwCar/" + _stDriftCarParam.stDriCarBaseParam.dwDriftCarID.ToString()) as Texture;

		if(goSpecialBG)
		{
			// Odd rows show the special background, e.g. indices 1 and 3.
			goSpecialBG.SetActiveRecursively((Index%2 != 0));
		}

		IsMyTeam = bMyTeam;

		HideSkillIconImmediately();
		HideReleaseSkillEffect();
		HideStrikedSkillEffect();
	}

	bool IsPositiveEffect(uint SkillID)
	{
		bool bPositive = false;
		// Only the listed POS_ types count as positive; every other ID, including ones outside the
		// enum, counts as negative.
		switch((Protocol.DRIFT_TECHLONOGY_TYPE)SkillID)
		{
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_ATT_ALL:
			//全体正面属性加成[技能ID+值] 
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_ATT_POS:
			//单个正面属性加成[技能ID+值]
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_ATT_TYPE:
			//同竞速类型正面属性加成[技能ID+值]
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_ATT_RAND:
			//随机某辆车的正面属性加成[技能ID+值]
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_FUNCTION:
			//加敏捷、耐久、力量、技巧其中一项[技能ID+值]
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_FUNCTION_ALL:
			//加全部车辆的敏捷、耐久、力量、技巧其中一项[技能ID+值]
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_FUNCTION_RAND:
			//加随机属性一个车的敏捷、耐久、力量、技巧其中一项[技能ID+值]
		case Protocol.DRIFT_TECHLONOGY_TYPE.DRIFT_TECHLONOGY_POS_ATT_DOUBLE:
			//增加全队正面属性时造成双倍效果	
			bPositive = true;
			break;
		default:
			bPositive = false;
			break;
		}

		return bPositive;
	}

	public void ReleaseSkill()
	{
		// Nothing is sent for a car with no data or no skills, and also when ReleaseSkillEffect is
		// unassigned.
		if(stDriftCarParam != null && stDriftCarParam.bCarSkillNum > 0 )
		{
			if(ReleaseSkillEffect != null)
			{
				ShowReleaseSkillEffect();

				for(int i = 0; i < stDriftCarParam.bCarSkillNum; i++)
				{
					for(int j = 0; j < stDriftCarParam.astSkillResult[i].bEffectNum; j++)
					{
						SkillItem stSkillItem = new SkillItem();
						stSkillItem.SkillID = stDriftCarParam.astSkillResult[i].dwSkillID;
						stSkillItem.SkilltValue = stDriftCarParam.astSkillResult[i].astSkillEffect[j].dwEffectValue;
						int SkillEffectPos = (int)stDriftCarParam.astSkillResult[i].astSkillEffect[j].bEffectPos;
						// Hits are routed only while the start-skill screen instance exists.
						if(dwMenuStartSkill.HasInstance)
						{
							// For example, a positive skill from an enemy car (IsMyTeam false)
							// lands on the enemy team, and a negative one gives !false, so it
							// lands on the player's team.
							bool IsStrikeMyTeam = 
								IsPositiveEffect(stSkillItem.SkillID)?
									IsMyTeam : !IsMyTeam;
							dwMenuStartSkill.Instance.AddStrikedSkillByPos(SkillEffectPos, stSkillItem, IsStrikeMyTeam);
						}
					}
				}
			}
		}
	}

	void ShowReleaseSkillEffect()
	{
		if(ReleaseSkillEffect != null)
		{
			ReleaseSkillEffect.SetActiveRecursively(true);
			// Invoke calls the hide method by name 0.5 s later.
			Invoke("HideReleaseSkillEffect", 0.5f);
		}
	}
	void HideReleaseSkillEffect()
	{
		if(ReleaseSkillEffect != null)
		{
			ReleaseSkillEffect.SetActiveRecursively(false);	
		}
	}
	void ShowStrikedSkillEffect(bool bPositive)
	{
		if(bPositive)
		{
			if(PositiveStrikedEffect != null)
			{
				PositiveStrikedEffect.SetActiveRecursively(true);
			}
		}
		else
		{
			if(NegativeStrikedEffect != null)
			{
				NegativeStrikedEffect.SetActiveRecursively(true);
			}
		}

		// Hides both effects 1 s later, whichever one was shown.
		Invoke("HideStrikedSkillEffect", 1f);
	}

	void HideStrikedSkillEffect()
	{
		if(PositiveStrikedEffect != null)
		{
			PositiveStrikedEffect.SetActiveRecursively(false);
		}
		if(NegativeStrikedEffect != null)
		{
			NegativeStrikedEffect.SetActiveRecursively(false);
		}
	}

	public void ClearStrikedSkill()
	{
		listStrikedSkill.Clear();
	}

	public void AddStrikedSkill(SkillItem stSkillItem)
	{
		listStrikedSkill.Add(stSkillItem);
	}

	public void ShowSkillIcon()
	{
		int ListSkillItemNum = ListSkillItem.Length;
		int StrikedSkillNum = listStrikedSkill.Count;
		bool bPositive = false;

		int i = 0;
		// Fills as many slots as there are hits, up to the slot count: 5 hits with 3 slots shows
		// the first 3, and 1 hit with 3 slots fills slot 0 and hides slots 1 and 2.
		for(i = 0; i < StrikedSkillNum && i < ListSkillItemNum; i++)
		{
			bPositive = IsPositiveEffect(listStrikedSkill[i].SkillID);
			Color StrColor = (bPositive) ? PositiveColor : NegativeColor;
			ListSkillItem[i].InitSkillItem(listStrikedSkill[i], bPositive, StrColor);
		}
		for(; i < ListSkillItemNum; i++)
		{
			ListSkillItem[i].gameObject.SetActiveRecursively(false);
		}

		if(StrikedSkillNum > 0)
		{
			// bPositive holds the sign of the last icon filled, so the effect follows that hit;
			// with no slots it stays false and the negative effect plays.
			ShowStrikedSkillEffect(bPositive);
		}
	}

	void HideSkillIconImmediately()
	{
		int ListSkillItemNum = ListSkillItem.Length;
		for(int i = 0; i < ListSkillItemNum; i++)
		{
			ListSkillItem[i].gameObject.SetActiveRecursively(false);
		}
	}

	public void HideSkillIconSlowly()
	{
		int ListSkillItemNum = ListSkillItem.Length;
		for(int i = 0; i < ListSkillItemNum; i++)
		{
			ListSkillItem[i].ScaleDisappear();
		}
	}

}
