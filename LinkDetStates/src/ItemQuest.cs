/*
 * Fills one quest row from m_TaskInfo. Refresh writes the description, the progress text and bar,
 * a date range for period tasks, an icon chosen from the first award entry, and the button, mask
 * and progress visibility for the task status. ShowProgress animates the bar to the new progress
 * over one second, stores the new TaskInfo at once, and calls Refresh when the tween finishes.
 * Both methods read m_TaskInfo.stDescInfo, so it must be assigned first; Refresh returns early
 * when it is null, ShowProgress does not check.
 */
using UnityEngine;
using Protocol;
using SSRes;
public class ItemQuest : MonoBehaviour {
    
	public  UIAtlas m_AtlasCar;
	public  UIAtlas m_AtlasRacer;	
	public  UIAtlas m_AtlasThing;
	public  UIAtlas m_AtlasGem;
    public UIAtlas m_AtlasPVPSkill;
	public  UIAtlas m_AtlasFireSeed;
	public  UISprite m_BG1;
	public  UISprite m_BG2;
	
	
	public  UILabel m_TaskName;
	public  UILabel m_TaskDesc;
	public  UILabel m_ProgressLabel;
	public  UIFilledSprite m_ProgressBar;
	public  UILabel m_ItemNum;
    public GameObject m_Mask2;
    public GameObject m_Mask3;
	public  UISprite m_MaskRound;
	public  UISprite m_QuestType;
	
	public GameObject m_Button;
	public GameObject m_Button2;
	public GameObject m_ProgressObj;
	public  UISprite m_Icon;
	public GameObject m_Effect;
	public  UISprite m_MaskFlag;
	
	public UILabel m_LabelPeriodic;
    public GameObject m_goSkillMask;
	
 	// 用于保存任务信息, 为了方便传递任务ID
    public TaskInfoForClient m_TaskInfo;
	
	// 用于传递任务ID
	public uint m_TaskID;
	/// <summary>
	/// Row position used as the zero-padded prefix of the object name in Refresh; the default 1000
	/// prints as four digits, since D3 only pads to at least three.
	/// </summary>
	public int m_Index = 1000;
	
	
	/// <summary>
	/// Prefix for this class's localization keys, giving keys such as ItemQuest_Periodic.
	/// </summary>
	readonly string locIdPrefix = typeof(ItemQuest).ToString() + "_";
			
	// 显示动画
	public void ShowProgress(TaskInfo newTaskInfo)
	{
		// Both operands are cast to float so the ratio is not integer division; progress 3 of
		// total 10 tweens the fill to 0.3. The total still comes from the stored description,
		// which this method does not replace.
		TweenFillAmount itween = TweenFillAmount.Begin(m_ProgressBar.gameObject, 1.0f, (float)newTaskInfo.dwProgress/(float)m_TaskInfo.stDescInfo.dwTotalProgress);
		itween.onFinished = OnFinishShowProgress;
		// Stored right after the tween starts so the Refresh run by OnFinishShowProgress sees the
		// new progress and status.
		m_TaskInfo.stTaskInfo = newTaskInfo;
	}
	
	void OnFinishShowProgress(UITweener tween)
	{
		Refresh();
	}
	public void Refresh()
	{
		if (m_TaskInfo == null) {
			return;
		}
		// 更新索引
		gameObject.name = m_Index.ToString("D3") + "_" + m_TaskInfo.stTaskInfo.dwID.ToString();
		
		// 关闭特效
		m_Effect.SetActiveRecursively(false);
		
		m_TaskDesc.text = StringUtility.UTF8BytesToString(ref m_TaskInfo.stDescInfo.szDesc);
		
		
		
		// Label and bar use the same figures, e.g. progress 3 of 10 shows 3/10 and a fill of 0.3.
		m_ProgressLabel.text = m_TaskInfo.stTaskInfo.dwProgress.ToString() + "/" + m_TaskInfo.stDescInfo.dwTotalProgress.ToString();
		m_ProgressBar.fillAmount = (float)m_TaskInfo.stTaskInfo.dwProgress/(float)m_TaskInfo.stDescInfo.dwTotalProgress;
		
		// Hidden by default so a row refreshed after holding a period task does not keep its date
		// text.
		m_LabelPeriodic.enabled = false;
				
		if(m_TaskInfo.stDescInfo.bType == (byte)enmTaskType.enmTaskType_Period)
		{
			//活动任务
			m_LabelPeriodic.enabled = true;
			// Stored times are seconds, converted to ticks for DateTime, then both are shifted by
			// 8 hours before only month and day are shown.
			System.DateTime beginTime = new System.DateTime(ssUtil.SecondToTick(m_TaskInfo.stDescInfo.dwActiveTaskBeginTime));
			System.DateTime endTime = new System.DateTime(ssUtil.SecondToTick(m_TaskInfo.stDescInfo.dwActiveTaskEndTime));
			
			System.DateTime realBeginTime = beginTime.AddHours(8);
			System.DateTime realEndTime = endTime.AddHours(8);
			
			// The same localized Periodic format is used for both ends, with month as {0} and day
			// as {1}; the two results are joined with a hyphen.
			string beginText = string.Format(Localization.instance.Get(locIdPrefix + "Periodic"), realBeginTime.Month, realBeginTime.Day);
			string endText = string.Format(Localization.instance.Get(locIdPrefix + "Periodic"), realEndTime.Month, realEndTime.Day);
			m_LabelPeriodic.text = beginText + "-" + endText;
		}

        // The skill mask is optional, so it is null-checked, and it is hidden first so only a
        // skill-fragment award below turns it back on.
        if (null != m_goSkillMask )
        {
            m_goSkillMask.SetActiveRecursively(false);
        }

		ENMAWARDCONTENTTYPE awardType;
		THINGTYPE thingType;
		int count;
        // Only the first award entry drives the icon and count. When no sprite name comes back,
        // the icon keeps its previous atlas and sprite, though the count and icon visibility below
        // are still set.
        string spriteName = ssUtil.GetAwardTypeAndCount(m_TaskInfo.stDescInfo.astAwardInfo[0], out count, out awardType, out thingType);
        if (spriteName != null)
        {
            switch ((ENMAWARDCONTENTTYPE)awardType)
            {
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_Item://道具
                {
                    // Item subtypes not listed here leave the icon as it was.
                    switch ((THINGTYPE)thingType)
                    {
                        case THINGTYPE.THINGTYPE_PVPSKILL://PVP技能
                            // Skill fragments use the skill atlas at half size plus the skill
                            // mask; other PVP skill items fall back to the thing atlas.
                            if (irPVPSkillData.IsSkillFrag(m_TaskInfo.stDescInfo.astAwardInfo[0].stContent.stItemValue.dwItemID))
                            {
                                m_Icon.atlas = m_AtlasPVPSkill;
                                m_Icon.spriteName = spriteName;
                                // MakePixelPerfect sizes the icon from its sprite first, so the
                                // scale factor applies to that size, e.g. 0.5 on a 100-pixel
                                // sprite gives 50.
                                m_Icon.MakePixelPerfect();
                                m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1f), m_Icon.transform.localScale);
                                if (null != m_goSkillMask)
                                {
                                    m_goSkillMask.SetActiveRecursively(true);
                                }
                            }
                            else
                            {
                                m_Icon.atlas = m_AtlasThing;
                                m_Icon.spriteName = spriteName;
                                m_Icon.MakePixelPerfect();
                                // This one item ID keeps the pixel-perfect size (factor 1); every
                                // other non-fragment item in this case is drawn at 0.6.
                                if (10000014 == m_TaskInfo.stDescInfo.astAwardInfo[0].stContent.stItemValue.dwItemID)
                                {
                                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), m_Icon.transform.localScale);
                                }
                                else
                                {
                                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Icon.transform.localScale);
                                
                                }
                                
                            }
                            break;
                        case THINGTYPE.THINGTYPE_HORN://喇叭
                            m_Icon.atlas = m_AtlasThing;
                            m_Icon.spriteName = spriteName;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Icon.transform.localScale);
                            break;
                        case THINGTYPE.THINGTYPE_RACER://赛手
                            m_Icon.atlas = m_AtlasRacer;
                            m_Icon.spriteName = spriteName;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1f), m_Icon.transform.localScale);
                            break;
                        case THINGTYPE.THINGTYPE_VEHICLE://赛车
                            m_Icon.atlas = m_AtlasCar;
                            m_Icon.spriteName = spriteName;
                            m_Icon.MakePixelPerfect();
                            break;
                        case THINGTYPE.THINGTYPE_SUIT:// 套装名字
                            m_Icon.atlas = m_AtlasCar;
                            m_Icon.spriteName = spriteName;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), m_Icon.transform.localScale);
                            break;
                        // Both card types use m_AtlasFireSeed at pixel-perfect size, since a
                        // factor of 1 leaves the scale unchanged.
                        case THINGTYPE.THINGTYPE_CARDVIP_NEWBIE:
                        case THINGTYPE.THINGTYPE_CARDVIP_SUPER:
                            m_Icon.atlas = m_AtlasFireSeed;
                            m_Icon.spriteName = spriteName;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), m_Icon.transform.localScale);
                            break;
                        case THINGTYPE.THINGTYPE_GEM_GOID:
                        case THINGTYPE.THINGTYPE_GEM_DIAMOND:
                        case THINGTYPE.THINGTYPE_GEM_STONE:
                        case THINGTYPE.THINGTYPE_GEM_JADE: // 宝石名字
                            m_Icon.atlas = m_AtlasGem;
                            m_Icon.spriteName = spriteName;
                            m_Icon.MakePixelPerfect();
                            m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_Icon.transform.localScale);
                            break;
                    }
                    break;
                }
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_Money:
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_Experience:
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_Special:
                case ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_Chest:
                // Money, experience, special, chest and any unlisted award type share the thing
                // atlas at 0.8 scale.
                default:
                    m_Icon.atlas = m_AtlasThing;
                    m_Icon.spriteName = spriteName;
                    m_Icon.MakePixelPerfect();
                    m_Icon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_Icon.transform.localScale);
                    break;
            }
        }


		
		// A count of 5 shows as x5.
		m_ItemNum.text = "x" + count.ToString();
		m_Icon.gameObject.SetActiveRecursively(true);
		
		// Three statuses map to visibility: uncompleted shows only the progress bar, not-finished
		// shows m_Button, completed shows m_Button2 with m_Mask2; any other status leaves the
		// previous state.
		if(m_TaskInfo.stTaskInfo.bStatus == (byte)enmTaskStatus.enmTaskStatus_Uncompleted) // 进行中
		{
			m_Button.SetActiveRecursively(false);
			m_Button2.SetActiveRecursively(false);
			m_Mask2.SetActiveRecursively(false);
			// 进度条使用该标示
			m_ProgressObj.SetActiveRecursively(true);
		}
		else if(m_TaskInfo.stTaskInfo.bStatus == (byte)enmTaskStatus.enmTaskStatus_NotFinished)// 可完成
		{
			m_Button.SetActiveRecursively(true);
			m_Button2.SetActiveRecursively(false);
			m_Mask2.SetActiveRecursively(false);
			m_ProgressObj.SetActiveRecursively(false);		
		}
		else if(m_TaskInfo.stTaskInfo.bStatus == (byte)enmTaskStatus.enmTaskStatus_Completed)
		{
			// 已完成
			m_Button.SetActiveRecursively(false);
			m_Button2.SetActiveRecursively(true);
			m_Mask2.SetActiveRecursively(true);
			m_ProgressObj.SetActiveRecursively(false);

		}
	}
	
}
