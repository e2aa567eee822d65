/*
 * Builds one skill button per qualifying vehicle skill under the attach points, then keeps those
 * buttons in step with the player vehicle every frame. The first RefreshTCarSkillCDButtons call
 * instantiates the buttons, sends their click messages to this object, and sorts them into the
 * general list and the per-skill lists. Later calls only request a status refresh. Update hides
 * all buttons while the vehicle is in a state that blocks skills. Otherwise it shows them and
 * locks or hides the boomerang, ice rain and clone beast buttons according to buffer state.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class GameUITCarSkillCDMgr : MonoBehaviour {

	public GameObject[] m_SkillButtonAttachPointArray;
	public GameObject m_ItemSkillCDButton = null;
	public GameObject m_ItemSkillEnergyButton = null;
    /// <summary>
    /// Energy-type button created last, used by RefreshTCarSkillEnergyFillment; null when no energy
    /// skill qualifies.
    /// </summary>
    private GameObject ItemEnergyButton = null;
	/// <summary>
	/// Set after the first build so buttons are instantiated once; later refresh calls take the
	/// status path instead.
	/// </summary>
	private bool m_bCreated = false;
	/// <summary>
	/// Pending request for RefeshStatus, set by repeat refresh calls and while buttons are hidden,
	/// and cleared when it is consumed.
	/// </summary>
	private bool ChangeStatus = false;
	/// <summary>
	/// Every created button in slot order; the three lists below hold subsets of it for per-skill
	/// handling.
	/// </summary>
	private List<GameObject> m_ButtonList = new List<GameObject>();
	private List<GameObject> m_BoomerangButtonList = new List<GameObject>();
	private List<GameObject> m_IceRainButtonList = new List<GameObject>();
	private List<GameObject> M_CloneBeastButtonList = new List<GameObject>();
	
	public void RefreshTCarSkillCDButtons()
	{
		if (!m_bCreated)
		{
			uint nTCarSkillIndex = 0;
            ItemEnergyButton = null;
			m_ButtonList.Clear();
			m_BoomerangButtonList.Clear();
			m_IceRainButtonList.Clear();
			// Walks buffer types in enum order and stops once every attach point is used; with
			// three attach points, a fourth qualifying skill gets no button.
			for (EBufferType eType = EBufferType.EBT_WINDACCEL; eType < EBufferType.EBT_TOP && (nTCarSkillIndex < m_SkillButtonAttachPointArray.Length); eType++)
			{
				VehicleSkillBuffer Skill = VehicleSkillBuffer.GetSkill(eType);	
				if (null != Skill)
				{
					// Only skill ids 401 to 499 get a button.
					if ((int)Skill.SkillId > 400 && (int)Skill.SkillId < 500)
					{
						GameObject _Parent = null;
                        // Activate type zero uses the cooldown prefab and the energy type uses the
                        // energy prefab; any other type leaves _Parent null, so no slot is used.
                        if(0 == Skill.activateType)
                        {
                            _Parent = Instantiate(m_ItemSkillCDButton) as GameObject;
                        }
                        else if(Skill.activateType == VehicleSkillBuffer.ActivateType.EnergyType)
                        {
                            _Parent = Instantiate(m_ItemSkillEnergyButton) as GameObject;
                            ItemEnergyButton = _Parent;
                        }

						if (null != _Parent)
						{
							// Parenting to the next free attach point and resetting scale and
							// position places the button exactly on that point.
							_Parent.transform.parent = m_SkillButtonAttachPointArray[nTCarSkillIndex].transform;
							_Parent.transform.localScale = new Vector3(1,1,1);
							_Parent.transform.localPosition = Vector3.zero;

							//change send message object
							UIButtonMessage[] Msglist = _Parent.GetComponentsInChildren<UIButtonMessage>();
							// Redirect every button message in the prefab to this manager so the
							// click handlers below receive it.
							foreach (UIButtonMessage onemsg in Msglist)
							{
								onemsg.target = this.gameObject;
							}

							GameUISkillCD skillcd = _Parent.GetComponent<GameUISkillCD>();
							if (skillcd)
							{
								//refresh skill cd text
								if ((int)Skill.SkillId >= 401 && (int)Skill.SkillId <= 407)
								{
									int id = (int)Skill.SkillId;
									skillcd.RefreshButton(Skill, id.ToString(), id.ToString());
								}
								else
								{
									skillcd.RefreshButton(Skill, "TcarSkillDefault","TcarSkillDefault");
								}				
							}							
							// The slot index advances only when a button is created, which keeps
							// the attach points packed.
							nTCarSkillIndex++;
							m_ButtonList.Add(_Parent);

							switch((ENMVEHICLESKILL)Skill.SkillId)
							{
								case ENMVEHICLESKILL.ENM_VSK_BOOM_RANG:
									m_BoomerangButtonList.Add(_Parent);
									break;
								case ENMVEHICLESKILL.ENM_VSK_ICERAIN:
									m_IceRainButtonList.Add(_Parent);
									break;
								case ENMVEHICLESKILL.ENM_VSK_CLONEBEAST:
									M_CloneBeastButtonList.Add(_Parent);
									break;
							};
						}
					}
				}
			}
			// Set even when no button was made, so a later call never rebuilds.
			m_bCreated = true;
		}
		else
		{
			// Already built, so force RefeshStatus to resync the button effects now.
			ChangeStatus = true;
			RefeshStatus();
		}
	}

    /// <summary>
    /// Passes an externally computed energy ratio to the energy button; does nothing if no such
    /// button was created.
    /// </summary>
    public void RefreshTCarSkillEnergyFillment(float _radio)
    {
        if (null != ItemEnergyButton)
        {
            GameUITCarSkillEnergy energyButton = ItemEnergyButton.GetComponent<GameUITCarSkillEnergy>();
            if (null != energyButton)
            {
                energyButton.RefreshFillment(_radio);
            }
        }
    }
	
	/// <summary>
	/// The sender is a child of the button, so the skill component is looked up on its parent. The
	/// skill fires only when none of the blocking vehicle states checked in Update applies.
	/// </summary>
	void OnPerformTCarSkill(GameObject sender) 
	{
		GameUITCarSkillCD skillcd = sender.transform.parent.GetComponent<GameUITCarSkillCD>();
		bool bRunFlyStatus = ssPlayerVehicle.Instance.FlyStatus && !ssPlayerVehicle.Instance.WingFlyStatus;
		if (skillcd && (null != ssPlayerVehicle.Instance) 
			&& (!ssPlayerVehicle.Instance.bInSpecialEvent.Value 
			&& !ssPlayerVehicle.Instance.PossessData.bPossessNPC && !bRunFlyStatus
			&& !ssPlayerVehicle.Instance.bTargetJumping && !ssPlayerVehicle.Instance.bInTargetInclinePlane))
		{
			VehicleSkillBuffer.PerformSkill(skillcd.VehicleSkill.BufferType);
		}
	}
    /// <summary>
    /// Same gate as OnPerformTCarSkill, for energy buttons.
    /// </summary>
    void OnPerformTCarEnergySkill(GameObject sender)
    {
        GameUITCarSkillEnergy skillcd = sender.transform.parent.GetComponent<GameUITCarSkillEnergy>();
        bool bRunFlyStatus = ssPlayerVehicle.Instance.FlyStatus && !ssPlayerVehicle.Instance.WingFlyStatus;
        if (skillcd && (null != ssPlayerVehicle.Instance)
            && (!ssPlayerVehicle.Instance.bInSpecialEvent.Value
            && !ssPlayerVehicle.Instance.PossessData.bPossessNPC && !bRunFlyStatus
            && !ssPlayerVehicle.Instance.bTargetJumping && !ssPlayerVehicle.Instance.bInTargetInclinePlane))
        {
            VehicleSkillBuffer.PerformSkill(skillcd.VehicleSkill.BufferType);
        }
    }
	
	void Update()
	{
		if (null != ssPlayerVehicle.Instance)
		{
			bool bRunFlyStatus = ssPlayerVehicle.Instance.FlyStatus && !ssPlayerVehicle.Instance.WingFlyStatus;
			// These states block skills: hide every button and mark a pending refresh so the
			// effects resync once the buttons return.
			if (ssPlayerVehicle.Instance.bInSpecialEvent.Value ||
				ssPlayerVehicle.Instance.PossessData.bPossessNPC || bRunFlyStatus ||
				ssPlayerVehicle.Instance.bTargetJumping || ssPlayerVehicle.Instance.bInTargetInclinePlane)
			{
				ShowButtons(false);
				ChangeStatus = true;
			}
			else
			{
				ShowButtons(true);
				// Does work only when a refresh is pending, such as on the first visible frame
				// after a block ends.
				RefeshStatus();

				//boomerang cooldown
				if (ssBufferMgr.Instance.HasBufferItem(EBufferType.EBT_TCarBoomerang))
				{
					BoomerangBuffer boomerang = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarBoomerang) as BoomerangBuffer;
					if (boomerang)
					{
						// Lock the boomerang button while the buffer reports that it cannot be
						// played.
						ShowBoomerangSkillButtons(!boomerang.CanPlay(ssPlayerVehicle.Instance));	
					}
				}

				// Ice rain and clone beast buttons are hidden while the EBT_RacerNpc2OilSkill
				// buffer is active.
				ShowIceRainSkillButtons(!(ssBufferMgr.Instance &&
					ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerNpc2OilSkill)));
				 
				ShowCloneBeastSkillButtons(!(ssBufferMgr.Instance &&
					ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerNpc2OilSkill)));

			}
		}
	}
	
	void ShowButtons(bool bShow)
	{
		for (int i = 0; i < m_ButtonList.Count; i++)
		{
			// Toggles only buttons whose state differs, so the per-frame call does not reactivate
			// whole hierarchies each time.
			if (bShow != m_ButtonList[i].active)
			{
				m_ButtonList[i].SetActiveRecursively(bShow);			
			}
		}
	}

	void ShowBoomerangSkillButtons(bool bShow)
	{
		for (int i = 0; i < m_BoomerangButtonList.Count; i++)
		{
			GameUITCarSkillEnergy skillcd = m_BoomerangButtonList[i].GetComponent<GameUITCarSkillEnergy>();
			if (null != skillcd)
			{
				skillcd.SetSkillLock(bShow);
			}			
		}		
	}

	void ShowIceRainSkillButtons(bool bShow)
	{
		// Acts only while the ice rain buffer item exists; otherwise the buttons keep their last
		// state.
		bool IceRainExist = (ssBufferMgr.Instance && ssBufferMgr.Instance.HasBufferItem(EBufferType.EBT_TCarIceRain));
		if(IceRainExist)
		{
			for (int i = 0; i < m_IceRainButtonList.Count; i++)
			{
				if (bShow != m_IceRainButtonList[i].active)
				{
					m_IceRainButtonList[i].SetActive(bShow);			
				}
			}
		}	
	}

	void ShowCloneBeastSkillButtons(bool bShow)
	{
		bool CloneBeastExist = (ssBufferMgr.Instance && ssBufferMgr.Instance.HasBufferItem(EBufferType.EBT_TCarCloneBeast));
		if(CloneBeastExist)
		{
			for (int i = 0; i < M_CloneBeastButtonList.Count; i++)
			{
				if (bShow != M_CloneBeastButtonList[i].active)
				{
					M_CloneBeastButtonList[i].SetActive(bShow);			
				}
			}
		}	
	}

	void RefeshStatus()
	{
		// The flag is cleared before the loop, so one request yields one pass. Each button
		// refreshes whichever of its energy and cooldown components it has.
		if (ChangeStatus)
		{
			ChangeStatus = false;
			for (int i = 0; i < m_ButtonList.Count; i++)
			{
				GameUITCarSkillEnergy energy = m_ButtonList[i].GetComponent<GameUITCarSkillEnergy>();
				if (null != energy)
				{
					energy.RefreshStatus();
				}
				GameUITCarSkillCD skill = m_ButtonList[i].GetComponent<GameUITCarSkillCD>();
				if (null != skill)
				{
					skill.RefreshStatus();
				}		
			}
		}
	}

}
