/*
 * Drives an energy-type skill button: a fill sprite shows the current energy ratio, and an effect
 * should play only while that ratio is full. RefreshButton binds the skill and its sprites, and
 * Update recomputes the ratio from the skill's remaining time each frame. RefreshFillment lets the
 * manager set the ratio from outside. Cooldown queries fall back to the base class when no skill
 * is bound.
 */
using UnityEngine;


public class GameUITCarSkillEnergy : GameUISkillCD {
	public 	UIFilledSprite 	EnergySprite 				= null;
	public UISprite EnergySrc = null;
	public UISprite MaskSprite = null;
	/// <summary>
	/// Energy ratio held in a FloatCrypto wrapper and read through EnergyRadio; 1 means full.
	/// </summary>
	private FloatCrypto _EnergyRadio  = new FloatCrypto(0.0f);
	public float EnergyRadio
	{
		get{return _EnergyRadio.Value;}
		set{ this._EnergyRadio.Value = value;}
	}
	public VehicleSkillBuffer VehicleSkill = null;

	
	void Start()
	{
		// Every button starts at zero energy.
		EnergyRadio = 0;
		//default skill lock
		SetSkillLock(false);
	}
	
	public override void RefreshButton(VehicleSkillBuffer skill, string spriteNameSkillOn, string spriteNameSkillOff)
	{
		VehicleSkill = skill;
		if(null != m_Effect)
		{
			// The effect follows the current ratio: below 1 stops it, and full plays it.
			if (EnergyRadio < 1.0f)
			{
				m_Effect.SendMessage("Stop");
			}
			else
			{
				m_Effect.SendMessage("Play");
			}
		}
		if (VehicleSkill != null)
		{
			// Only energy-type skills are kept, and manual ones also get the given sprite names on
			// any Skill_On and Skill_Off children. Any other type unbinds the skill, so CanUpdate
			// fails and the button is deactivated below.
			if(VehicleSkill.activateType == VehicleSkillBuffer.ActivateType.EnergyType)
			{
				if(VehicleSkill.ManualPerform == true)
				{
					UISprite Skill_On = null;
					UISprite Skill_Off = null;
					Transform On_ts = transform.FindChild("Skill_On");
					if(On_ts)
					{
						Skill_On = On_ts.GetComponent<UISprite>();
					}
					Transform Off_ts = transform.FindChild("Skill_Off");
					if(Off_ts)
					{
						Skill_Off = Off_ts.GetComponent<UISprite>();
					}
                    if (Skill_On)
                    {
                        Skill_On.spriteName = spriteNameSkillOn;
                    }
                    if (Skill_Off)
                    {
                        Skill_Off.spriteName = spriteNameSkillOff;
                    }
				}				
			}
			else
			{
				VehicleSkill = null;
			}		
		}		
		if (CanUpdate())
		{
			SetDisplayState(true);	
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	bool _canUpdateLastFram = false;
	
	protected override void Update()
	{
		if (VehicleSkill != null)
		{
			if(VehicleSkill.activateType == VehicleSkillBuffer.ActivateType.EnergyType)
			{
				if(MaskSprite)
				{
					// Mask is shown by default and hidden again once a time-based ratio is
					// applied.
					MaskSprite.gameObject.SetActive(true);
				}
				// While the skill has remaining time and energy is above zero, the ratio is
				// remaining time over lifetime, capped at 1. For example, 3 of 10 seconds gives
				// 0.3, a partly filled sprite and the cooldown background.
				if (VehicleSkill.CurRemineSkillTime > 0.0f && EnergyRadio > 0.0f)
				{
					bool canUpdate = CanUpdate();
					if (canUpdate)
					{
						EnergyRadio = (float)VehicleSkill.CurRemineSkillTime/(float)VehicleSkill.BufferLifeTime;
						EnergyRadio = (float)Mathf.Min(EnergyRadio,1);
						bool directshowTime = EnergyRadio < 1.0f;					
						CheckActiveEnergy(directshowTime);
						if(directshowTime && EnergySprite)
						{
							EnergySprite.fillAmount = EnergyRadio;	
							CDTimeLabel.text = string.Empty;
						}
						if(MaskSprite)
						{
							MaskSprite.gameObject.SetActive(false);
						}
					}
					else if(_canUpdateLastFram)
					{
						UpdateSurplusNum();
						SetDisplayState(false);
					}	
					else
					{
						gameObject.SetActive(false);
					}
					_canUpdateLastFram = canUpdate;
				}
				else
				{
					// With no remaining time the ratio set from outside is kept. Full energy on a
					// manual skill switches to the ready background, while a partial ratio shows
					// the fill and hides the cooldown sprite.
					bool canUpdate = CanUpdate();
					if (canUpdate)
					{	
						if(EnergyRadio == 1.0f && VehicleSkill.ManualPerform)
						{
							CheckActiveEnergy(false);	
						}
						else if(EnergyRadio < 1.0f)
						{
							CheckActiveEnergy(true);	
							if(EnergySprite)
							{										
								EnergySprite.fillAmount = EnergyRadio;
							}
							if (CDSprite)
							{
								CDSprite.gameObject.SetActive(false);
							}
							CDTimeLabel.text = string.Empty;
						}
					}
					else if (_canUpdateLastFram)
					{
						UpdateSurplusNum();
						SetDisplayState(false);
					}
					else	
					{
						gameObject.SetActive(false);
					}			
					_canUpdateLastFram = canUpdate;
				}
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
		
		
	}
	/// <summary>
	/// The effect should play exactly when energy is full, and a message is sent only when the
	/// PlayEffect state differs; a ratio of 1.0 while not playing sends Play. The flag chooses
	/// which of the two backgrounds is shown.
	/// </summary>
	protected void CheckActiveEnergy(bool bShowCurEnergy)
	{
		bool bPlay = EnergyRadio < 1.0f;
        if (null != m_Effect && m_Effect.GetComponent<PlayEffect>().IsPlaying != !bPlay)
        {
            if (!bPlay)
            {
                m_Effect.SendMessage("Play");
            }
            else
            {
                m_Effect.SendMessage("Stop");
            }		
        }

		if(bShowCurEnergy)
		{
			if(!Background_CD.activeInHierarchy)
			{
				Background_CD.SetActive(true);
			}
			
			if(Background_NoCD.activeInHierarchy)
			{
				Background_NoCD.SetActive(false);
			}
		}
		else
		{
			if(Background_CD.activeInHierarchy)
			{
				Background_CD.SetActive(false);
			}
			
			if(!Background_NoCD.activeInHierarchy)
			{
				Background_NoCD.SetActive(true);
			}
		}
	}
	protected override bool CanUpdate()
	{
		return (null != VehicleSkill);
	}
	
	/// <summary>
	/// Without a bound skill, both cooldown queries defer to the base class.
	/// </summary>
	protected override 	float GetCurCDTime()
	{
		return (VehicleSkill != null) ? VehicleSkill.CurCDTime : base.GetCurCDTime();
	}
	
	protected override float 	GetSkillCDTime()
	{
		return (VehicleSkill != null) ? VehicleSkill.SkillCDTime : base.GetSkillCDTime();
	}

    public void RefreshFillment(float _radio)
    {
        EnergyRadio = _radio;
        // Zeroing the remaining time moves Update into the branch that keeps this ratio instead of
        // recomputing it from time.
        if (null != VehicleSkill && VehicleSkill.CurRemineSkillTime > 0)
        {
            VehicleSkill.CurRemineSkillTime = 0;
        }
        if (EnergySprite)
        {
            EnergySprite.fillAmount = _radio;
        }
    }

	public void RefreshStatus()
	{		
		if (null != m_Effect)
		{
			 if (EnergyRadio < 1.0f)
			 {
				m_Effect.SendMessage("Stop");	
			 }
			 else
			 {
				m_Effect.SendMessage("Play");	
			 }
		}
	}
	/// <summary>
	/// Turns the mask sprite and its collider on or off together; true is the locked state.
	/// </summary>
	public void SetSkillLock(bool lockState)
	{
		if(MaskSprite)
		{
			MaskSprite.enabled = lockState;
			MaskSprite.collider.enabled = lockState;
		}
	}
}
