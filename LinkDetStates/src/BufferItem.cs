/*
 * Runs a timed effect on a vehicle. PlayEffects starts or refreshes a life countdown, clones the
 * effect templates under the target's sockets, plays sound and turns on a screen effect. Each
 * unpaused frame, Update drains the life and calls StopEffects when it reaches zero. While the
 * life runs, the main visuals give way to the pre-end set below PreEndTime, and all visuals hide
 * below BufferEffectPreEndTime. Subclasses override Type, PlayEffects, StopEffects, ResetParam and
 * GetAcceleration. In this file only PlayEffects sets BActive to true, and it sets Target first,
 * so the paths that read Target run after it is assigned.
 */
using UnityEngine;

public class BufferItem : CommonMethodInterface
{
    /// <summary>
    /// Matched to EffectSocketNames by index. A template with no socket name at its index, or whose
    /// socket is not found under Target, is parented to Target's own transform.
    /// </summary>
    public GameObject[] EffectTemplates;
    public string[] EffectSocketNames;

    /// <summary>
    /// Shown in place of the main set once remaining life falls below PreEndTime, and hidden on
    /// every activation.
    /// </summary>
    public GameObject[] EffectTemplates_PreEnd;
    public string[] EffectSocketNames_PreEnd;
    
    /// <summary>
    /// Life used when PlayEffects gets no length or a negative one.
    /// </summary>
    public float BufferDuration;
    /// <summary>
    /// Below this remaining life, StopOnlyEffect hides the visuals and stops the sound, but the
    /// buffer stays active until life reaches zero.
    /// </summary>
    public float BufferEffectPreEndTime;
    /// <summary>
    /// A value of zero or less disables the pre-end swap. Example: with a 3 s life, PreEndTime 1
    /// and BufferEffectPreEndTime 0.5, the main set shows from 3 to 1, the pre-end set from 1 to
    /// 0.5, and nothing for the last 0.5 s.
    /// </summary>
    public float PreEndTime;
    public bool loopEffectSound;
    public IR_SCREEN_EFFECT_TYPE ScreenEffect;
    public bool HostSoundOnly;
    public bool bAddMoreNPCVehicle = false;

    /// <summary>
    /// While true, activation does not start this type's cooldown.
    /// </summary>
    public bool BufferMgrInitIng;
    public SoundEffectType soundEffect = SoundEffectType.NONE;
    public VoiceType voice = VoiceType.NONE;

    /// <summary>
    /// Clones are created lazily in PrepareAndPlayRealEffect and reused on later activations. This
    /// file only toggles them and never destroys them.
    /// </summary>
    protected GameObject[] EffectInsts;
    protected GameObject[] EffectInsts_PreEnd;
    /// <summary>
    /// Lets the pre-end swap in Update run once per activation. It is cleared by StopOnlyEffect and
    /// by a refresh in PlayEffects.
    /// </summary>
    bool PreEndEffectActive = false;

    /// <summary>
    /// Handle from the last played effect sound. StopSound stops it only when loopEffectSound is
    /// set.
    /// </summary>
    protected AudioSource audioEffectsound = null;

    /// <summary>
    /// While true, every Update in which the buffer is inactive hides the visuals and the whole
    /// object.
    /// </summary>
    protected bool AutoCloseEffect = true;

    protected FloatCrypto _BufferLife = new FloatCrypto(0.0f);


    #region Properties
    public float BufferLife
    {
        get { return _BufferLife.Value; }
        set { _BufferLife.Value = value; }
    }

    BoolCrypto bActive = new BoolCrypto(false);
    protected bool BActive
    {
        get { return bActive.Value; }
        set { bActive.Value = value; }
    }

    protected bool BEffectActive = false;
    [HideInInspector]
    public ssVehicle Target = null;

    /// <summary>
    /// Seconds since the last PlayEffects call. Reset to zero on each call and on stop.
    /// </summary>
    protected float AccumTime = 0.0f;
	
	
	/// <summary>
	/// Holds the level time in milliseconds at the last PlayEffects call. StopEffects replaces it
	/// with the milliseconds elapsed since then, so its meaning depends on whether the buffer is
	/// active.
	/// </summary>
	FloatCrypto realAccumTime = new FloatCrypto(0.0f);
	protected float RealAccumTime
	{
		get { return realAccumTime.Value; }
	}
    protected BufferGain bufferGain = new BufferGain();

    protected BoolCrypto mEnableEffect = new BoolCrypto(true);
    public bool EnableEffect
    {
        get { return mEnableEffect.Value; }
        set { mEnableEffect.Value = value; }
    }

    protected bool mEnableSound = true;
    public bool EnableSound
    {
        get { return mEnableSound; }
        set { mEnableSound = value; }
    }

    public bool RacerSkillActive
    {
        get
        {
            return (m_eTriggerType == EBufferTriggerType.RacerSkill);
        }
    }
    #endregion 

    /// <summary>
    /// Z position beyond which the next extra NPC is placed. PlayEffects sets it to target z plus
    /// BoostStartRange, and AddMoreNPCInfrontOfPlayer updates it through ref.
    /// </summary>
    protected float lastNPCPos = 0.0f;
    protected float npcBeginBornPos = 80.0f;
    public float minDistance = 20.0f;

    BoolCrypto _bGenerateExtraNpc = new BoolCrypto(false);
    public virtual bool bGenerateExtraNpc { get { return _bGenerateExtraNpc.Value; } set { _bGenerateExtraNpc.Value = value; } }
    FloatCrypto _fNpcGenerateInterval = new FloatCrypto(1.0f);
    public float fNpcGenerateInterval { get { return _fNpcGenerateInterval.Value; } set { _fNpcGenerateInterval.Value = value; } }
    public float fNpcGenerateDistance = 100.0f;
    FloatCrypto fLastNpcGenerateTime = new FloatCrypto(0.0f);
    /// <summary>
    /// Requests at most one spawn per fNpcGenerateInterval seconds, and none in boss or rock-fall
    /// mode. A spawn needs the target at its current z speed to cover over 1.2 times
    /// fNpcGenerateDistance in the remaining life. Example: speed 50 and life 3 give 150 &gt; 120,
    /// so the spawn goes at target z + 100.
    /// </summary>
    private void GenerateNPC()
    {
        if (bGenerateExtraNpc)
        {
            if (ssPlayerVehicle.InNormalBossMode || ssPlayerVehicle.InRockFallMode)
            {
                return;
            }

            if (Time.time - fLastNpcGenerateTime.Value > fNpcGenerateInterval)
            {
                // The timestamp updates before the Target check, so a null target still uses up
                // the interval.
                fLastNpcGenerateTime.Value = Time.time;
                if (Target != null)
                {
                    if (Target.Velocity.z * BufferLife > fNpcGenerateDistance * 1.2f)
                    {
                        float n = Target.selfTransform.localPosition.z + fNpcGenerateDistance;
                        ssNPCVehicleManager.Instance.AddMoreNPCInfrontOfPlayer(ref n, Random.Range(50.0f, 100.0f), true);
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// EBT_ANTI_ADDON means unset here, and AntiAddOnDataType then falls back to Type.
	/// </summary>
	private EBufferType antiAddOnDataType = EBufferType.EBT_ANTI_ADDON;

    IntCrypto _iTriggerType = new IntCrypto((int)EBufferTriggerType.Normal);
    public EBufferTriggerType m_eTriggerType 
    { 
        get { return (EBufferTriggerType)_iTriggerType.Value; }
        set { _iTriggerType.Value = (int)value; }
    }

    #region MonoBehaviour functions
    /// <summary>
    /// Keeps the object dormant until PlayEffects activates it.
    /// </summary>
    void Awake()
    {
        this.gameObject.SetActiveRecursively(false);
    }
    protected virtual void Start() { }
    protected virtual void OnDisable() { }
    protected virtual void Update()
    {
        if (ssGame.Paused)
        {
            return;
        }

        if (BActive)
        {
            BufferLife = BufferLife - Time.deltaTime;
            AccumTime = AccumTime + Time.deltaTime;

            // The rest of this frame still runs after a stop. StopOnlyEffect has already cleared
            // BEffectActive, so only GenerateNPC can still act.
            if (BufferLife <= 0.0f)
            {
                StopEffects();
            }

            GenerateNPC();

            if (BEffectActive)
            {
                // Hides the visuals early while the life keeps counting down to the real stop.
                if (BufferLife < BufferEffectPreEndTime)
                {
                    StopOnlyEffect();
                }
                else
                {
                    // should active end effect here
                    if (PreEndTime > 0.0f && BufferLife < PreEndTime && !PreEndEffectActive)
                    {
                        // The main set is hidden and the pre-end set shown once, because
                        // PreEndEffectActive blocks repeats.
                        if (EffectInsts != null)
                        {
                            for (int i = 0; i < EffectInsts.Length; ++i)
                                EffectInsts[i].SetActiveRecursively(false);
                        }

                        if (EffectInsts_PreEnd != null)
                        {
                            for (int i = 0; i < EffectInsts_PreEnd.Length; ++i)
                                EffectInsts_PreEnd[i].SetActiveRecursively(true);
                        }

                        PreEndEffectActive = true;
                    }

                    if (bAddMoreNPCVehicle)
                    {
                        // Gap between lastNPCPos and the target. A new NPC is added while the gap
                        // is under 170 and shorter than the distance covered in the remaining life
                        // minus 0.3 s. Example: speed 40 and life 2.3 give a limit of 80.
                        float recentNpcDist = lastNPCPos - Target.selfTransform.localPosition.z;
                        if (recentNpcDist < (BufferLife - 0.3f) * Target.Velocity.z && recentNpcDist < 170.0f)
                        {
                            npcMgr.AddMoreNPCInfrontOfPlayer(ref lastNPCPos, minDistance, false);
                        }
                    }
                }
            }
        }
        else if (AutoCloseEffect)
        {
            StopOnlyEffect();
            this.gameObject.SetActiveRecursively(false);
        }
    }
    #endregion

    #region main interfaces

    /// <summary>
    /// With HostSoundOnly set, a target other than the player vehicle plays nothing. A previous
    /// looped sound is stopped first so loops do not stack.
    /// </summary>
    virtual protected void PlaySound(Vector3 eventPos)
    {
        if (HostSoundOnly && Target && Target.gameObject != ssPlayerVehicle.Instance.gameObject)
        {
            return;
        }

        if (!mEnableSound)
        {
            return;
        }

        StopSound();

        if (soundEffect != SoundEffectType.NONE)
        {
            audioEffectsound = ssAudioManager.Instance.playEffect(soundEffect, eventPos, loopEffectSound);
        }
        if (voice != VoiceType.NONE)
        {
            ssAudioManager.Instance.playVoice(voice, eventPos);
        }
    }

    /// <summary>
    /// Sizes the instance arrays from the templates on the first call and clones any missing
    /// instances. Main visuals follow EnableEffect, while pre-end visuals always start hidden.
    /// Target must already be set.
    /// </summary>
    virtual protected void PrepareAndPlayRealEffect()
    {
        if (EffectInsts == null)
        {
            EffectInsts = new GameObject[EffectTemplates.Length];
        }

        if (EffectInsts_PreEnd == null)
        {
            EffectInsts_PreEnd = new GameObject[EffectTemplates_PreEnd.Length];
        }

        Transform tr = null;

        for (int i = 0; i < EffectTemplates.Length; ++i)
        {
            if (EffectInsts[i] == null)
            {
                tr = null;

                if( i < EffectSocketNames.Length )
                {
                    tr = Target.selfTransform.Find(EffectSocketNames[i]);
                }

                if (tr != null)
                {
                    EffectInsts[i] = (GameObject)ssGameWorld.Clone(EffectTemplates[i], tr);
                }
                else
                {
                    EffectInsts[i] = (GameObject)ssGameWorld.Clone(EffectTemplates[i], Target.selfTransform);
                }
            }

            if (mEnableEffect.Value)
            {
                EffectInsts[i].SetActiveRecursively(true);
            }
            else
            {
                EffectInsts[i].SetActiveRecursively(false);
            }
        }

        for (int i = 0; i < EffectTemplates_PreEnd.Length; ++i)
        {
            if (EffectInsts_PreEnd[i] == null)
            {
                tr = null;

                if (i < EffectSocketNames_PreEnd.Length)
                {
                    tr = Target.selfTransform.Find(EffectSocketNames_PreEnd[i]);
                }

                if (tr != null)
                {
                    EffectInsts_PreEnd[i] = (GameObject)ssGameWorld.Clone(EffectTemplates_PreEnd[i], tr);
                }
                else
                {
                    EffectInsts_PreEnd[i] = (GameObject)ssGameWorld.Clone(EffectTemplates_PreEnd[i], Target.selfTransform);
                }
            }

            EffectInsts_PreEnd[i].SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// This overload does nothing in the base class.
    /// </summary>
    public virtual void PlayEffects(ssVehicle TheVehicle, float Param1, Vector3 eventPos)
    {
    }

    /// <summary>
    /// A first call starts the buffer; a call while active refreshes sound and life and restores
    /// main visuals that were switched off or swapped for the pre-end set.
    /// VehicleSkill triggers add their length to the remaining life, others raise it to at least
    /// the new length, e.g. 2 s left plus 3 s gives 5 s for VehicleSkill and 3 s otherwise.
    /// </summary>
    public virtual void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        //begin to count time we need
        m_eTriggerType = eTriggerType;
        Target = TheVehicle;
        AccumTime = 0.0f;
        // Timestamp that StopEffects later turns into an elapsed time.
        realAccumTime.Value = (float)GameDataStaticMgr.SinceLevelStartMilliSeconds;


        {
            if (!BActive)
            {
                BActive = true;
                BEffectActive = true;

                this.gameObject.SetActiveRecursively(true);

                PrepareAndPlayRealEffect();                
				// Starts this type's cooldown at its full total only on a fresh activation,
				// outside init, after BufferMgr has pre-played all buffers, and when the total is
				// positive.
				if (!BufferMgrInitIng && BufferMgr.FinishPrePlayAllBuffers && ssBufferMgr.BufferTotalCoolTime[(int)Type].Value > 0.0f)
				{
					ssBufferMgr.BufferCurCoolTime[(int)Type].Value = ssBufferMgr.BufferTotalCoolTime[(int)Type].Value;
				}
            }
            else if (!BEffectActive || PreEndEffectActive)
            {
                // Refresh path: restores main visuals that were hidden early or swapped for the
                // pre-end set.
                BEffectActive = true;
                PreEndEffectActive = false;
                PrepareAndPlayRealEffect();
            }

            PlaySound(eventPos);
            
            {
                float fExtendLength = 0.0f;

                // A null or negative length falls back to BufferDuration.
                if (bufferLife == null || bufferLife.Value < 0)
                {
                    fExtendLength = BufferDuration;
                }
                else
                {
                    fExtendLength = bufferLife.Value;
                }

                if (BActive == false)
                {
                    BufferLife = fExtendLength;
                }
                else
                {
                    if (m_eTriggerType == EBufferTriggerType.VehicleSkill)
                    {
                        BufferLife = BufferLife + fExtendLength;
                    }
                    else
                    {
                        if (BufferLife < fExtendLength)
                        {
                            BufferLife = fExtendLength;
                        }
                    }
                }
            }
            
            if (EnableEffect)
            {
                // Restarts the extra-NPC placement ahead of the target for this activation.
                lastNPCPos = Target.selfTransform.localPosition.z + npcMgr.boostCfg.BoostStartRange;
                
                // The screen effect applies only to non-NPC targets and only when the manager
                // exists.
                if (!Target.IsNPC() && irScreenEffectMgr.Instance)
                {
                    irScreenEffectMgr.Instance.Active(ScreenEffect);
                }
            }
        }
    }

    /// <summary>
    /// Visuals are always hidden, but the rest runs only while active, so a repeat call only
    /// repeats StopOnlyEffect.
    /// </summary>
    public virtual void StopEffects()
    {
        StopOnlyEffect();

        if (!BActive)
        {
            return;
        }

        BufferLife = 0.0f;

        BActive = false;
        AccumTime = 0.0f;
        realAccumTime.Value = (float)GameDataStaticMgr.SinceLevelStartMilliSeconds - realAccumTime.Value;

        gameObject.SetActiveRecursively(false);

        // Clears the per-activation trigger type and any anti-add-on override.
        m_eTriggerType = EBufferTriggerType.Normal;
        antiAddOnDataType = EBufferType.EBT_ANTI_ADDON;

        ResetParam();

        if (EnableEffect)
        {
            if (!Target.IsNPC() && irScreenEffectMgr.Instance)
            {
                irScreenEffectMgr.Instance.Deactive(ScreenEffect);
            }
        }
    }

    void StopSound()
    {
        if (loopEffectSound && audioEffectsound != null)
        {
            audioEffectsound.Stop();
        }
    }

    /// <summary>
    /// Also cancels all coroutines and pending Invoke calls on this component.
    /// </summary>
    protected virtual void StopOnlyEffect()
    {
        if (EffectInsts != null)
        {
            foreach (GameObject inst in EffectInsts)
            {
                if (inst != null)
                {
                    inst.SetActiveRecursively(false);
                }
            }
        }

        if (EffectInsts_PreEnd != null)
        {
            for (int i = 0; i < EffectInsts_PreEnd.Length; ++i)
                EffectInsts_PreEnd[i].SetActiveRecursively(false);
        }

        StopAllCoroutines();
        CancelInvoke();

        StopSound();
        BEffectActive = false;
        PreEndEffectActive = false;
    }



	/// <summary>
	/// The base buffer adds no acceleration.
	/// </summary>
	public virtual float GetAcceleration(float fCurrentSpeed)
	{
		return 0.0f;
	}

    public bool Active
    {
        get
        {
            return BActive;
        }
    }

    /// <summary>
    /// The base type is EBT_NONE. Its integer value indexes the ssBufferMgr cooldown arrays in
    /// PlayEffects.
    /// </summary>
    public virtual EBufferType Type
    {
        get
        {
            return EBufferType.EBT_NONE;
        }
    }

    public EBufferType AntiAddOnDataType
    {
        get 
        { 
            return antiAddOnDataType == EBufferType.EBT_ANTI_ADDON ? Type : antiAddOnDataType; 
        }
        set 
        { 
            antiAddOnDataType = value; 
        }
    }
    /// <summary>
    /// The base version logs an error when a race manager exists.
    /// </summary>
    public virtual void SetParam(params object[] param)
    {
        if (irItemRaceManager.Instance)
            ssLogger.LogErrorFinalDistribution("wrong call to set param");
    }
    protected virtual void ResetParam()
    {

    }

    public virtual bool CanPlay(ssVehicle theVehicle)
    {
        return true;
    }

    
    #endregion
}
