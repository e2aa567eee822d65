/*
 * Fills one training-task chapter panel from m_TaskInfo. It sets the chapter number sprite, the
 * lock and countdown labels, the status button, each sub-task's description and completion marker,
 * and each reward's icon and count. Refresh is the entry point, and it calls setStatusButton. A
 * finished progress tween also leads back to Refresh. OnGetAward sends the chapter ID that Refresh
 * copied from m_TaskInfo, so Refresh must run before an award request.
 */
using UnityEngine;
using Protocol;

public class ItemTrainTask : MonoBehaviour
{
	readonly string locIdPrefix = typeof(ItemQuest).ToString() + "_";
	/// <summary>
	/// One atlas per reward category; Refresh picks among them by award type and thing type.
	/// </summary>
	public UIAtlas m_AtlasCar;
	public UIAtlas m_AtlasRacer;
	public UIAtlas m_AtlasThing;
	public UIAtlas m_AtlasGem;
	public UIAtlas m_AtlasPVPSkill;
	public UIAtlas m_AtlasFireSeed;
	public UIAtlas m_AtlasLobby;
	public UIAtlas m_AtlasWeapon;
	/// <summary>
	/// Refresh reads everything from this; when it is null Refresh does nothing.
	/// </summary>
	public TrainTaskChapterInfoForClient m_TaskInfo;
	/// <summary>
	/// Set by Refresh. setStatusButton reads it to match the countdown chapter, and OnGetAward
	/// sends it.
	/// </summary>
	public uint m_ChapterID;
	public int m_Index;
	/// <summary>
	/// Indexed by sub-task or reward index, so each array needs as many entries as the loops in
	/// Refresh run.
	/// </summary>
	public UILabel[] m_Detail_Label;
	public GameObject[] m_Goto_Buttons;
	public UISprite[] m_Completed_Pics;
	public GameObject m_Lock;
	public GameObject m_LockLabel;
	public GameObject m_LockLabelButton;
	
	/// <summary>
	/// Holds one state per chapter status, selected by index 0 to 3.
	/// </summary>
	public GameObjectGroup m_TaskStateButtons;
	public UISprite m_Gift_Pic1;
	public UISprite m_Gift_Pic2;
	public UISprite[] m_Gift_Pics;
	public UILabel[] m_Gifts_num;

	public UISprite m_ChapterNum;
	public GameObject[] subTasks;
	public UISprite m_firstDivideLine;
	public void ShowProgress(TaskInfo newTaskInfo)
	{
	}
	
	void OnFinishShowProgress(UITweener tween)
	{
		Refresh();
	}
	
	/// <summary>
	/// Maps bChapterStatus 0 to 3 onto the matching button state; any other value leaves the group
	/// as it was. Only a status-0 chapter whose ID equals MenuQuest.disPlayRemainTimeChapterNum
	/// shows a countdown.
	/// </summary>
	void setStatusButton()
	{
		byte state = m_TaskInfo.bChapterStatus;
		if(state == 0)
		{
			m_TaskStateButtons.SetCurrent(0);
			if(m_ChapterID ==  MenuQuest.disPlayRemainTimeChapterNum)
			{
				m_LockLabelButton.SetActive(true);
				m_LockLabel.SetActive(true);
				// Splits the minutes into hours and remainder, e.g. 135 minutes gives "2 h 15 m".
				int m_remainTimeHour = (int)m_TaskInfo.dwChapterOpenMinutes / 60;
				int m_remainTimeMinute = (int)m_TaskInfo.dwChapterOpenMinutes % 60;
				m_LockLabel.GetComponent<UILabel>().text = m_remainTimeHour+" h "+m_remainTimeMinute+" m";
			}
		}
		else if(state==1)
		{	
			m_TaskStateButtons.SetCurrent(1);
		}
		else if(state==2)
		{
			m_TaskStateButtons.SetCurrent(2);
		}
		else if(state==3)
		{
			m_TaskStateButtons.SetCurrent(3);
		}
			
	}
	public void Refresh ()
	{
		if (m_TaskInfo == null)
			return;

		m_ChapterID = m_TaskInfo.dwTrainTaskChapterID;
		m_ChapterNum.atlas=m_AtlasLobby;
		// The sprite name is the word chapter plus the ID, e.g. chapter3.
		string chapter="chapter"+m_ChapterID;
		m_ChapterNum.spriteName=chapter;
		gameObject.name = gameObject.name+"_" + m_TaskInfo.dwTrainTaskChapterID.ToString();

		// Both labels are hidden first, so only setStatusButton's countdown case can show them
		// again.
		m_LockLabelButton.SetActive(false);
		m_LockLabel.SetActive(false);

		setStatusButton();

		// Runs over bChapterSubTaskNum entries only. A status-0 chapter shows the lock and hides
		// each sub-task row; any other status does the reverse.
		for (int i =0; i < m_TaskInfo.bChapterSubTaskNum;i++)
		{
			m_Detail_Label[i].text = StringUtility.UTF8BytesToString(ref m_TaskInfo.astTrainTaskDescInfo[i].szDesc);
			if(m_TaskInfo.bChapterStatus==0)
			{
				m_Lock.SetActive(true);
				m_firstDivideLine.gameObject.SetActive(false);
				subTasks[i].SetActive(false);
			}
			else if(m_TaskInfo.bChapterStatus!=0)
			{
				m_Lock.SetActive(false);
				m_firstDivideLine.gameObject.SetActive(true);
				subTasks[i].SetActive(true);
			}
		}
		Protocol.ENMAWARDCONTENTTYPE awardType;
		SSRes.THINGTYPE theType;
		int awardCount;
		// This loop covers the whole desc array rather than the sub-task count, and reads only the
		// first award of each entry.
		for (int i =0; i < m_TaskInfo.astTrainTaskDescInfo.Length;i++)
		{
			// Returns the icon name and writes the award count, award type and thing type through
			// out parameters.
			string icon = ssUtil.GetAwardTypeAndCount( m_TaskInfo.astTrainTaskDescInfo[i].astAwardInfo[0],out awardCount,out awardType, out theType);
			m_Gifts_num[i].text = "x"+awardCount.ToString();

			// With a null icon the sprite keeps its previous atlas and name, but the count and
			// picture are still shown.
			if(icon!=null)
			{
					// In each branch that sets an icon, MakePixelPerfect sizes the sprite to its
					// source, and the scale is then multiplied by a per-category factor.
					switch (awardType) {
						case Protocol.ENMAWARDCONTENTTYPE.MAWARDCONTENTTYPE_THING:
							switch (theType) {
								case SSRes.THINGTYPE.THINGTYPE_PVPSKILL:
									// Skill fragments use the PVP skill atlas at 0.75. Other
									// PVP-skill things use the thing atlas at 0.6, except the one
									// item ID checked below, which keeps its pixel size.
									if (irPVPSkillData.IsSkillFrag(m_TaskInfo.astTrainTaskDescInfo[i].astAwardInfo[0].stContent.stItemValue.dwItemID)) {
							      	    m_Gift_Pics[i].atlas = m_AtlasPVPSkill;
							       	    m_Gift_Pics[i].spriteName = icon;
							      	    m_Gift_Pics[i].MakePixelPerfect();
                                        m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(0.75f,0.75f,1f),m_Gift_Pics[i].transform.localScale);
							        } else {
							      	    m_Gift_Pics[i].atlas = m_AtlasThing;
							      		m_Gift_Pics[i].spriteName = icon;
							      	    m_Gift_Pics[i].MakePixelPerfect();
										if(m_TaskInfo.astTrainTaskDescInfo[i].astAwardInfo[0].stContent.stItemValue.dwItemID==10000014)
										{
                                            m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(1f,1f,1f),m_Gift_Pics[i].transform.localScale);
										}
										else
										{
                                            m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(0.6f,0.6f,1f),m_Gift_Pics[i].transform.localScale);
										}
							        }
							       	break;
							    case SSRes.THINGTYPE.THINGTYPE_CARSKILL:
						      	    m_Gift_Pics[i].atlas = m_AtlasThing;
						      	    m_Gift_Pics[i].spriteName = icon;
						      	    m_Gift_Pics[i].MakePixelPerfect();
                                    m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(0.9f,0.9f,1f),m_Gift_Pics[i].transform.localScale);
							       	break;
							    case SSRes.THINGTYPE.THINGTYPE_RACER:
						      	    m_Gift_Pics[i].atlas = m_AtlasRacer;
						      	    m_Gift_Pics[i].spriteName = icon;
						      	    m_Gift_Pics[i].MakePixelPerfect();
                                    m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(0.75f,0.75f,1f),m_Gift_Pics[i].transform.localScale);
							       	break;
							    // Cars are the only listed thing type left at their pixel-perfect
							    // size.
							    case SSRes.THINGTYPE.THINGTYPE_CAR:
						      	    m_Gift_Pics[i].atlas = m_AtlasCar;
						      	    m_Gift_Pics[i].spriteName = icon;
						      	    m_Gift_Pics[i].MakePixelPerfect();
						      	    break;
						      	case SSRes.THINGTYPE.THINGTYPE_WEAPON_3D:
							      	 m_Gift_Pics[i].atlas = m_AtlasWeapon;
							      	 m_Gift_Pics[i].spriteName = icon;
							      	 m_Gift_Pics[i].MakePixelPerfect();
						      	     m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(0.9f,0.9f,1f),m_Gift_Pics[i].transform.localScale);
							         break;
							    // Wheels and fire seeds share the fire seed atlas and are enlarged
							    // by 1.5.
							    case SSRes.THINGTYPE.THINGTYPE_WHEEL:
							    case SSRes.THINGTYPE.THINGTYPE_FIRESEED:
						      		m_Gift_Pics[i].atlas = m_AtlasFireSeed;
							        m_Gift_Pics[i].spriteName = icon;
							        m_Gift_Pics[i].MakePixelPerfect();
                                    m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(1.5f,1.5f,1f),m_Gift_Pics[i].transform.localScale);
						      	    break;        	   
						        case SSRes.THINGTYPE.THINGTYPE_DIRT:
						        case SSRes.THINGTYPE.THINGTYPE_PATCH:
						        case SSRes.THINGTYPE.THINGTYPE_GEM:
						        case SSRes.THINGTYPE.THINGTYPE_STONE:
						      	    m_Gift_Pics[i].atlas = m_AtlasGem;
						      	    m_Gift_Pics[i].spriteName = icon;
						      	    m_Gift_Pics[i].MakePixelPerfect();
                                    m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(1.2f,1.2f,1f),m_Gift_Pics[i].transform.localScale);
						      	    break;						      	    
						      // Unlisted thing types keep the sprite's previous atlas and name.
						      default:
						        break;
					    }
				    break;
					// Every non-thing award type uses the thing atlas at 0.9.
					default:
				    	m_Gift_Pics[i].atlas = m_AtlasThing;
				    	m_Gift_Pics[i].spriteName = icon;
				    	m_Gift_Pics[i].MakePixelPerfect();
                        m_Gift_Pics[i].transform.localScale = Vector3.Scale(new Vector3(0.9f,0.9f,1f),m_Gift_Pics[i].transform.localScale);
				      break;
				}
			}
			m_Gift_Pics[i].gameObject.SetActive(true);
			
			// A sub-task status of 0 shows its go-to button; any other value shows the completed
			// mark.
			if (m_TaskInfo.astTaskInfo[i].bStatus == 0)
			{
				m_Completed_Pics[i].gameObject.SetActive(false);
				m_Goto_Buttons[i].SetActive(true);
			}
			else
			{
				m_Completed_Pics[i].gameObject.SetActive(true);
				m_Goto_Buttons[i].SetActive(false);
			}
		}
	}
	public void OnGetAward()
	{
		ssTrainTaskData.RequestGetTrainTaskAward(m_ChapterID);
	}
}
