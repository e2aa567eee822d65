/*
 * Drives how a race car looks and sounds: chassis animations, nitro (N2o) flame phases, wall
 * sparks, shockwave acceleration effects, steering-style car effects, traffic collision effects,
 * tyre smoke, tyre marks, the shadow and the rear lights. The constructor finds the light and
 * shadow nodes. Initialize registers animation clips and stores the effect parameters.
 * InitN2oEffects instantiates nitro prefabs under named model nodes. SetBoostEffect hands a
 * requested nitro type and phase to _SetBoostEffs, which records it in mCurEffectInfo, and Update
 * then moves that phase from Start to Still and then Stop using mBoostPassTime. Most effects are
 * gated by mShowEffect from the drift settings and by NeedToShowEffect, which hides effects on
 * non-host cars beyond a configured distance from the player's vehicle.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * 该类负责赛车视觉表现
 * */

public class NssRaceCarVisualCtrl : NssVehicleBaseVisualCtrl
{
	const int BASE_LAYER_ID = 0;
	/// <summary>
	/// Forward offset added to both rear light nodes in the constructor; at 0 the lights stay where
	/// the model puts them.
	/// </summary>
	const float BLIGHT_OFFSET = 0.0f;
	
	const string MODEL_PATH = "Model/Model_Animation/";
	const string BLLIGHT_NAME = "BLLight";
	const string BRLIGHT_NAME = "BRLight"; 
	const string SHADOW_NAME = "Shadow";
	
	/// <summary>
	/// Duration meaning the boost stays on until switched off; Update also resets
	/// mBoostEffectDuration to it after a timed boost expires.
	/// </summary>
	const float MAX_EFFETC_DURATION	= 99999.0f;
	
	//碰墙火花特效显示时
	const float COLL_EFF_DURATION = 0.3f;
	
	//玩家与赛车碰撞特效显示时间
	const float CAR_COLL_EFF_TIME = 0.2f;
	
	/// <summary>
	/// Node names InitN2oEffects walks in order,
	/// Chassis_Animation/Model/Model_Animation/N2oEffects; each nitro group node holds children
	/// Node1 to Node10 that receive effect instances.
	/// </summary>
	const string CHASSIS_ANIMNAME = "Chassis_Animation";
	const string MODEL_NAME = "Model";
	const string MODEL_ANIMNAME = "Model_Animation";
	const string N2OEFFECTS_NAME = "N2oEffects";
	const string NORMAL_N2OEFFECT_NAME = "N2o_Normal";
	const string SUPER_N2OEFFECT_NAME = "N2o_Super";
	const string PERFECT_N2OEFFECT_NAME = "N2o_Perfect";
	const string SMALL_N2OEFFECT_NAME = "N2o_Small";
	const string START_N2OEFFECT_NAME = "N2o_Small";
	
	/// <summary>
	/// Set from the drift settings in Initialize and left false when the drift module or its config
	/// is missing, which blocks tyre smoke, sparks, shockwave, car and collision effects.
	/// </summary>
	bool mShowEffect = false;//是否显示特效以及音效设定

	/// <summary>
    /// 底盘动画组件
    /// </summary>
	UnityEngine.Animation mChassisAnim;
	/// <summary>
	/// Names of the clips added in Initialize, in source order with null clips skipped;
	/// GetAnimationName indexes into this array.
	/// </summary>
	string[] mChassisAnimNames = new string[0];
	
	/// <summary>
    /// 车身变换组件
    /// </summary>
	Transform mChassisTranform;

	MeshRenderer[] mBoostEffs = new MeshRenderer[0];
	/// <summary>
	/// Update advances the nitro phase only while this is set, and clears it itself after the Stop
	/// phase has been applied.
	/// </summary>
	bool mIsBoostEffectOn = true;
	/// <summary>
	/// Seconds after which Update forces the current nitro into Stop; reset to MAX_EFFETC_DURATION
	/// once that happens.
	/// </summary>
	float mBoostEffectDuration = MAX_EFFETC_DURATION;
	
	NssRaceCar mRaceCar;
	NssRaceCarParams mCarParams;
	NssRaceCarSuspension mSuspension;
	NssRaceCarTrackMotionCtrl mMotionCtrl;
	
	/// <summary>
	/// Pool that creates and recycles the shockwave, car and collision effect instances; these go
	/// back through RecycleInstance, while sparks use Instantiate and Destroy.
	/// </summary>
	ICacheResMgr mResourceMgr;
	
	//拖尾ctrl
	VehicleTailframeCtrl mTailflameCtrl;
	//轮胎印子ctrl
	VehicleTyremarkCtrl mTypemarkCtrl;
	/// <summary>
	/// Taken from the effect parameters in LateUpdate, and only for the host car; tyre marks are
	/// drawn only while both this and mTypemarkCtrl are set.
	/// </summary>
	Material mTyreMat;
	
	Transform mBLLight;
	Transform mBRLight;
	
	Transform mShadow;
	
	//不同氮气类型对应的特效列表
	Dictionary<N2oEffectType, List<N2oEffectObj>> mMapN2oEffectsList = null;
	
	/// <summary>
	/// Type and phase of the nitro effect last applied by _SetBoostEffs; null until the first boost
	/// is applied.
	/// </summary>
	N2oEffectInfo mCurEffectInfo = null;
	
	IDriftSetting mDriftSetting;
	/// <summary>
	/// Read once in Initialize; supplies mVehicleEffectDis for NeedToShowEffect.
	/// </summary>
	SDriftSettingConfig mDriftSettingCfg;
	
	/// <summary>
	/// Highest node number searched in each nitro group, so Node1 to Node10.
	/// </summary>
	const int MAX_N2OEFFECT_NUM = 10;
	
	/// <summary>
	/// Seconds a nitro stays in its Start phase before Update moves it to Still.
	/// </summary>
	const float N2OSTARTTIME = 0.8f;
	/// <summary>
	/// Seconds since the current boost entered Start; reset on each fresh Start and when a timed
	/// boost expires.
	/// </summary>
	float mBoostPassTime = 0.0f;
	
	/// <summary>
	/// At most one spark instance exists at a time; Update creates it only when this is null.
	/// </summary>
	GameObject mCollEff = null;
	/// <summary>
	/// Contact point in car-local space, filled by the motion controller; LateUpdate turns it into
	/// a world position each frame.
	/// </summary>
	Vector3 mCollPos = Vector3.zero;
	//碰墙火花特效显示时间控制
	NssTimeCoef mCollEffTimer = new NssTimeCoef();
	
	
	//赛车相关特效
	NssRaceCarEffectParams mEffParams;
	/// <summary>
	/// Four slots: 0 is the perfect, small and start shockwave, 1 super, 2 normal, 3 the perfect
	/// car acceleration buffer.
	/// </summary>
	GameObject[] mWindAccEffs;
	TyreSmokeCtrl mTyreSmoke;
	// 赛车转向、出弯、顶弯一类不需喷射氮气的特效
	GameObject[] mRaceCarEff;
	/// <summary>
	/// One timer shared by all slots of mRaceCarEff and restarted by each AddRaceCarEffect call, so
	/// a later call also extends the lifetime of earlier effects.
	/// </summary>
	NssTimeCoef mRaceCarEffTimer = new NssTimeCoef();
	
	
	//赛车碰撞特效
	GameObject mCarCollEff;
	//控制赛车碰撞特效显示时间
	NssTimeCoef mCarCollEffTimer = new NssTimeCoef();
	bool mShowCarCollEff;//是否显示玩家赛车碰撞特效
	
	/// <summary>
	/// Creates the tailflame control and looks up the rear lights under the chassis; lights missing
	/// from the model leave their fields null, and BackLightOnOff then skips them.
	/// </summary>
	public NssRaceCarVisualCtrl(NssRaceCar rc,NssRaceCarParams p)
	{
		mRaceCar = rc;
		mCarParams = p;
		mTailflameCtrl = new VehicleTailframeCtrl(mRaceCar);
		
		// With BLIGHT_OFFSET at 0, dpb is the zero vector and the lights do not move; a value of
		// 0.1 would shift each light 0.1 units along its parent's forward axis.
		float ft = BLIGHT_OFFSET;
		Vector3 dpb = Vector3.forward * ft;
		
		mBLLight = rc.GetChassis().FindChild("Model/Model_Animation/" + BLLIGHT_NAME);
		if(mBLLight != null)
		{
			mBLLight.localPosition += dpb;
		}
		
		mBRLight = rc.GetChassis().FindChild("Model/Model_Animation/" + BRLIGHT_NAME);
		if(mBRLight != null)
		{
			mBRLight.localPosition += dpb;
		}
		
		// Find with a plain name looks only at direct children, so the shadow must sit directly
		// under the chassis.
		mShadow = rc.GetChassis().Find(SHADOW_NAME);
		
		mResourceMgr = GamePub.GetInstance().GetModule<ICacheResMgr>();
	}

    /// <summary>
    /// Must run before Update, because the spark and tyre mark code reads mEffParams and the phase
    /// code relies on the drift config set here.
    /// </summary>
    public void Initialize(Transform chassis, NssRaceCarAnimParams anims, NssRaceCarEffectParams effs, NssRaceCarSuspension sp, NssRaceCarTrackMotionCtrl motionCtrl)
	{
		mDriftSetting = GamePub.GetInstance().GetModule<IDriftSetting>();
		if (mDriftSetting != null)
		{
			mDriftSettingCfg = mDriftSetting.GetDriftSettingConfig();
		}
		// mShowEffect is read only when the config was found, so a missing drift module leaves
		// effects off.
		if (mDriftSettingCfg != null)
		{
			// 是否需要创新出氮气尾焰
			mShowEffect = mDriftSetting.ShowDriftEffect();
		}
		
		mMotionCtrl = motionCtrl;
		//轮子变换对象
		mSuspension = sp;

        // Adds an Animation component when the chassis has none, so the later animation calls have
        // a component to work on.
        mChassisAnim = chassis.GetComponent<UnityEngine.Animation>();
        if (mChassisAnim == null)
        {
            mChassisAnim = chassis.gameObject.AddComponent<UnityEngine.Animation>();
        }

        // Makes sure NssRaceCarAnimEffects is on the chassis; no reference to it is kept here.
        NssRaceCarAnimEffects ctrl = chassis.gameObject.GetComponent<NssRaceCarAnimEffects>();
        if (ctrl == null)
        {
            ctrl = chassis.gameObject.AddComponent<NssRaceCarAnimEffects>();
        }
		//初始化动画
		List<string> chassisAnimNameList = new List<string>();
        // Each non-null clip is added under its own name and listed; null entries are skipped, so
        // an index into mChassisAnimNames can differ from the same index in RaceCarAnims.
        foreach (UnityEngine.AnimationClip clip in anims.RaceCarAnims)
        {
            if (clip != null)
            {
                mChassisAnim.AddClip(clip, clip.name);
                chassisAnimNameList.Add(clip.name);
            }
        }
		mChassisAnimNames = chassisAnimNameList.ToArray();

		// 赛车特效管理器
		mEffParams = effs;
		
		//Idle状态
		PlayAnimation("dwNpc_Idle", 1.0f);
	}
	
	///<summary>
	///回收阶段
	///</summary>
	public void Release()
	{
		// Destroys the spark and the Start, Still and Stop children of every nitro instance; the
		// Effect checks use Unity's object truth test, so instances already destroyed are skipped.
		mTyreMat = null;
		if(mCollEff != null)
		{
			GameObject.Destroy(mCollEff);
		}
		
		if(mMapN2oEffectsList != null)
		{
			foreach (KeyValuePair<N2oEffectType, List<N2oEffectObj>> pair in mMapN2oEffectsList)
			{
				foreach(N2oEffectObj n2oEffObj in pair.Value)
				{
					if(n2oEffObj.Effect && n2oEffObj.Effect.transform.FindChild("Start") != null)
					{
						GameObject.Destroy(n2oEffObj.Effect.transform.FindChild("Start").gameObject);
					}
					
					if(n2oEffObj.Effect && n2oEffObj.Effect.transform.FindChild("Still") != null)
					{
						GameObject.Destroy(n2oEffObj.Effect.transform.FindChild("Still").gameObject);
					}
					
					if(n2oEffObj.Effect && n2oEffObj.Effect.transform.FindChild("Stop") != null)
					{
						GameObject.Destroy(n2oEffObj.Effect.transform.FindChild("Stop").gameObject);
					}
				}
			}
		}
		
		mTyreMat = null;
		mEffParams = null;
	}
	
	///<summary>
	///场景中物理驱动阶段之后
	///</summary>
	public void Update(float deltaTime)
	{
		// Nitro phase machine: Start lasts N2OSTARTTIME seconds and then becomes Still. Stop is
		// applied once, and then mIsBoostEffectOn is cleared, so nothing more runs until the next
		// SetBoostEffect.
		if(mIsBoostEffectOn && mCurEffectInfo != null)
		{
			mBoostPassTime += deltaTime;
			if(mCurEffectInfo.EffectStatu == N2oEffectStatu.Start)
			{
				if(mBoostPassTime > N2OSTARTTIME)//氮气起始状态为start，当到N2OSTARTTIME时氮气状态改为still，为了保证特效的连贯性
				{
					mCurEffectInfo.EffectStatu = N2oEffectStatu.Still;
					// Small and start boosts switch to Still without being re-applied, so their
					// Start visuals and sound keep running; the other types swap to their Still
					// children and the looping nitro sound.
					if(mCurEffectInfo.EffectType != N2oEffectType.BoostSmall && mCurEffectInfo.EffectType != N2oEffectType.BoostStart)
					{
						_SetBoostEffs(mCurEffectInfo);
					}
				}
			}
			else if(mCurEffectInfo.EffectStatu == N2oEffectStatu.Stop)//氮气状态设为Stop
			{
				_SetBoostEffs(mCurEffectInfo);
				mIsBoostEffectOn = false;
			}
			
			// Example: SetBoostEffect(type, true, 2.0f) starts at 0s and is Still after 0.8s; once
			// mBoostPassTime passes 2.0s the phase becomes Stop, and the next Update applies Stop
			// and switches the boost off.
			if(mBoostPassTime > mBoostEffectDuration)
			{
				mCurEffectInfo.EffectStatu = N2oEffectStatu.Stop;
				mBoostEffectDuration = MAX_EFFETC_DURATION;
				mBoostPassTime = 0.0f;
			}
		}
		
		// 碰墙火花
		if(NeedToShowEffect())
		{
			NssCurveBoundCollDir collDir = NssCurveBoundCollDir.None;
			if(mMotionCtrl.GetCurveCollisionInfo(ref mCollPos, ref collDir))
			{
				if(mCollEff == null && mShowEffect)		
				{
					// Left and right borders use different prefabs; a None direction or a missing
					// prefab leaves mCollEff null while the timer still starts.
					if(collDir == NssCurveBoundCollDir.BorderL && mEffParams.SparkLEff != null)
					{
						mCollEff = GameObject.Instantiate(mEffParams.SparkLEff) as GameObject;
					}
					
					if(collDir == NssCurveBoundCollDir.BorderR && mEffParams.SparkREff != null)
					{
						mCollEff = GameObject.Instantiate(mEffParams.SparkREff) as GameObject;
					}
				}
				
				mCollEffTimer.Start(COLL_EFF_DURATION);
			}
		}
		
		// When the spark timer's TimePass returns false, the spark is destroyed; the car effect
		// and collision timers below work the same way, but their instances go back to the pool.
		if(!mCollEffTimer.TimePass(deltaTime))
		{
			if(mCollEff != null)
			{
				GameObject.Destroy(mCollEff);
				mCollEff = null;
			}
		}
		if (!mRaceCarEffTimer.TimePass(deltaTime))
		{
			if (mRaceCarEff != null)
			{
				for( int i = 0 ; i < mRaceCarEff.Length ; ++i )
				{
					if (mRaceCarEff[i] != null)
					{
						mResourceMgr.RecycleInstance(mRaceCarEff[i]);
						mRaceCarEff[i] = null;
					}
				}
			}
		}
		
		//玩家与赛车碰撞特效显示
		if(mShowCarCollEff)
		{
			if(!mCarCollEffTimer.TimePass(deltaTime))
			{
				if(mCarCollEff != null)
				{
					mResourceMgr.RecycleInstance(mCarCollEff);
					mCarCollEff = null;
				}
				mShowCarCollEff = false;
			}
		}
	}
	
	public void LateUpdate(float deltaTime)
	{
		// The shadow is aligned only on the host car: its up axis follows the suspension normal
		// and its forward follows the car.
		if (mShadow && mSuspension != null && mRaceCar.IsHost)
		{
			mShadow.up = mSuspension.SuspensionNormal;
			mShadow.forward = mRaceCar.GetTransform().forward;
		}
		
		// The spark is re-posed every frame from the car-local mCollPos, so it rides along with
		// the car instead of staying where it spawned.
		if(mCollEff != null)
		{
			mCollEff.transform.up = mRaceCar.GetTransform().up;
			mCollEff.transform.forward = mRaceCar.GetTransform().forward;
			mCollEff.transform.position = mRaceCar.GetTransform().TransformPoint(mCollPos);
		}
		
		//氮气喷射时的轮胎烟
		if (mTyreSmoke != null)
			mTyreSmoke.LateUpdate(deltaTime);
		
		// 轮胎印子(这里只需要操作者能看到)
		if(mRaceCar.IsHost && mTypemarkCtrl == null)
		{
			mTyreMat = mEffParams.TyreMat;
			if(mTyreMat != null)
			{
				mTypemarkCtrl = new VehicleTyremarkCtrl(mRaceCar);
			}
		}
		
		if(mTyreMat != null && mTypemarkCtrl != null)
		{
			mTypemarkCtrl.LateUpdate(mRaceCar.IsHost, mRaceCar.Suspension.OutputData.WheelPosition,mCarParams.WheelRadius,mTyreMat);
		}
	}
	
	///<summary>
	///获取底盘变换对象
	///</summary>
	public override Transform GetChassisTransform()
	{
		// Finds or creates the CHASSIS_SUBNODE_NAME child under the vehicle and caches it; a
		// created node sits at the parent's origin with no rotation.
		if(mChassisTranform == null)
		{//获取底盘空节点变换对象
			Transform vehicle = mRaceCar.GetTransform();
			Transform trans =vehicle.FindChild(CHASSIS_SUBNODE_NAME);
			if(trans == null)
			{
				GameObject go = new GameObject(CHASSIS_SUBNODE_NAME);
				trans = go.transform;
				trans.parent = vehicle;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
			}
			
			mChassisTranform = trans;
		}
		
		return mChassisTranform;
	}
	
	///<summary>
	///设置氮气特效
	///</summary>
	public override void SetBoostEffect(N2oEffectType effectType, bool onoff)
	{
		// Untimed overload: through MAX_EFFETC_DURATION, the boost stays on until it is switched
		// off.
		SetBoostEffect(effectType, onoff, MAX_EFFETC_DURATION);
	}
	
	/// <summary>
    /// 设置氮气特效
    /// </summary>
    /// <param name="effectType">氮气类型</param>
    /// <param name="onoff">氮气开关</param>
    /// <param name="duration">氮气持续时间，如果一直开着，duration=MAX_EFFETC_DURATION</param>
    public override void SetBoostEffect(N2oEffectType effectType, bool onoff, float duration)
    {
		// The flag and duration are stored even when the call returns early below, so a repeated
		// on-call with a new duration changes the limit without restarting the effect.
		mIsBoostEffectOn = onoff;
		mBoostEffectDuration = duration;
		
		N2oEffectInfo effectInfo = new N2oEffectInfo();
		
		// N2oEffectType.Max keeps the current type; with no current effect, Max itself is used,
		// _SetBoostEffs finds no group for it, and all nitro visuals are simply turned off.
		if(effectType == N2oEffectType.Max && mCurEffectInfo != null)//氮气类型和之前一样
		{
			effectInfo.EffectType = mCurEffectInfo.EffectType;
		}
		else
		{
			effectInfo.EffectType = effectType;
		}
		
		// Example: with Normal running in Still, an on-call for Normal returns at once, while an
		// on-call for Super restarts at Start with mBoostPassTime at 0; a stopped prior effect
		// restarts the same way.
		if(onoff)//开启
		{
			if(mCurEffectInfo != null && mCurEffectInfo.EffectType == effectInfo.EffectType && mCurEffectInfo.EffectStatu != N2oEffectStatu.Stop)//氮气已经开过了
			{
				return; 
			}
			else if(mCurEffectInfo == null || 
			(mCurEffectInfo != null && mCurEffectInfo.EffectType != effectType) ||  
			(mCurEffectInfo != null && mCurEffectInfo.EffectStatu == N2oEffectStatu.Stop))
			{
				mBoostPassTime = 0.0f;
				effectInfo.EffectStatu = N2oEffectStatu.Start;
			}
			else
			{
				effectInfo.EffectStatu = mCurEffectInfo.EffectStatu;
			}
		}
		else//关闭
		{
			if(mCurEffectInfo != null && mCurEffectInfo.EffectType == effectInfo.EffectType && mCurEffectInfo.EffectStatu == N2oEffectStatu.Stop)//氮气已经关了
			{
				return;
			}
			effectInfo.EffectStatu = N2oEffectStatu.Stop;
		}
		
		_SetBoostEffs(effectInfo);
	}
	
	///<summary>
	///动画播放
	///</summary>
	public override void PlayAnimation(string name, float speed, float lerpTime, NssVehicleAnimMode mode)
	{
		Logger.DebugLog(mRaceCar.GetRootGO().name + "PlayAnimation  animationName=" + name);
		
		// Indexing the Animation by name yields null for unregistered names, so unknown animations
		// are logged and ignored; modes other than Once and Loop leave the wrap mode as it was.
		UnityEngine.AnimationState state = mChassisAnim[name];
        if (state != null)
        {
            state.speed = speed;
            if (mode == NssVehicleAnimMode.Once)
            {
                state.wrapMode = UnityEngine.WrapMode.Once;
            }
            if (mode == NssVehicleAnimMode.Loop)
            {
                state.wrapMode = UnityEngine.WrapMode.Loop;
            }
            mChassisAnim.Play(name);
        }
	}
	public override void StopAnimation(string name)
	{
        mChassisAnim.Stop(name);
	}
	public override string GetAnimationName(int index)
	{
		// Out-of-range indexes return an empty string instead of throwing.
		if (index < 0 || index >= mChassisAnimNames.Length)
        {
			return string.Empty;
        }
		return mChassisAnimNames[index];
	}
	public override int AnimationCount
	{
		get
		{
			// Counts the clips on the Animation component itself, not the entries in
			// mChassisAnimNames.
			return mChassisAnim.GetClipCount();
		}
	}

	///<summary>
	///获取玩家骨骼信息， 找到相应的氮气绑点
	///初始化玩家骨骼身上的氮气特效
	///</summary>
	public override void InitN2oEffects()
	{
		IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
		// Effects are built when drift effects are on or the car is the host, so the player's own
		// car gets nitro flames even with effects off.
		if(mShowEffect || (vehicleMgr != null && vehicleMgr.IsHost(mRaceCar)))
		{
			// Tyre smoke is set up once, only with effects on and a smoke prefab present.
			if(mShowEffect && mTyreSmoke == null && mEffParams.SmokeEff != null)
			{
				mTyreSmoke = new TyreSmokeCtrl();
				mTyreSmoke.Init(mRaceCar,mEffParams);
			}
			
			// If any level of the mount path is missing, mMapN2oEffectsList keeps its earlier
			// value; when that is null, _SetBoostEffs returns at once.
			Transform v = mRaceCar.GetRootGO().transform;
			Transform c = v.FindChild(CHASSIS_ANIMNAME);
			if(c != null)
			{
				Transform m = c.FindChild(MODEL_NAME);
				if(m != null)
				{
					Transform ma = m.FindChild(MODEL_ANIMNAME);
					if(ma != null)
					{
						Transform n2oEffRoot = ma.FindChild(N2OEFFECTS_NAME);
						if(n2oEffRoot != null)
						{
							// A new dictionary replaces any earlier one; the normal, super,
							// perfect and small groups are added here, each empty when its node or
							// prefab is missing.
							mMapN2oEffectsList = new Dictionary<N2oEffectType, List<N2oEffectObj>>();
							
							List<N2oEffectObj> n2oEffectsListNormal = new List<N2oEffectObj>();
							if(n2oEffRoot.FindChild(NORMAL_N2OEFFECT_NAME) != null)
							{
								Transform n2oEffect1 = n2oEffRoot.FindChild(NORMAL_N2OEFFECT_NAME);
								
								UnityEngine.Object effect1 = mEffParams.N2oEffs[0];
								
								// Each existing NodeN child gets one instance of the group's
								// prefab at its origin; a gap in the numbering is skipped and the
								// search goes on up to Node10.
								for(int i = 0;i < MAX_N2OEFFECT_NUM;i++)
								{
									if(n2oEffect1.FindChild("Node" + (i + 1)) != null)
									{
										Transform effectNode = n2oEffect1.FindChild("Node" + (i + 1));
										
										N2oEffectObj n2oEffObj = new N2oEffectObj();
										if(effect1 != null)
										{
											GameObject go = GameObject.Instantiate(effect1) as GameObject;
											go.transform.parent = effectNode;
											go.transform.localPosition = Vector3.zero;
											n2oEffObj.Effect = go;
											n2oEffectsListNormal.Add(n2oEffObj);
										}
									}
								}
							}
							mMapN2oEffectsList.Add(N2oEffectType.N2oNormal,n2oEffectsListNormal);
							
							List<N2oEffectObj> n2oEffectsListSuper = new List<N2oEffectObj>();
							if(n2oEffRoot.FindChild(SUPER_N2OEFFECT_NAME) != null)
							{
								Transform n2oEffect2 = n2oEffRoot.FindChild(SUPER_N2OEFFECT_NAME);
								
								UnityEngine.Object effect2 =  mEffParams.N2oEffs[1];
								
								for(int i = 0;i < MAX_N2OEFFECT_NUM;i++)
								{
									if(n2oEffect2.FindChild("Node" + (i + 1)) != null)
									{
										Transform effectNode = n2oEffect2.FindChild("Node" + (i + 1));
										
										N2oEffectObj n2oEffObj = new N2oEffectObj();
										if(effect2 != null)
										{
											GameObject go = GameObject.Instantiate(effect2) as GameObject;
											go.transform.parent = effectNode;
											go.transform.localPosition = Vector3.zero;
											go.transform.localRotation = Quaternion.identity;
											n2oEffObj.Effect = go;
											n2oEffectsListSuper.Add(n2oEffObj);
										}
									}
								}
							}
							mMapN2oEffectsList.Add(N2oEffectType.N2oSuper,n2oEffectsListSuper);
							
							List<N2oEffectObj> n2oEffectsListPerfect = new List<N2oEffectObj>();
							if(n2oEffRoot.FindChild(PERFECT_N2OEFFECT_NAME) != null)
							{
								Transform n2oEffect3 = n2oEffRoot.FindChild(PERFECT_N2OEFFECT_NAME);
								
								for(int i = 0;i < MAX_N2OEFFECT_NUM;i++)
								{
									if(n2oEffect3.FindChild("Node" + (i + 1)) != null)
									{
										Transform effectNode = n2oEffect3.FindChild("Node" + (i + 1));
										
										N2oEffectObj n2oEffObj = new N2oEffectObj();
										UnityEngine.Object effect3 = null;
										
										// In the perfect group, Node1 and Node2 use N2oEffs[3] and
										// Node3 onward use N2oEffs[2].
										if(i < 2)
										{
											effect3 = mEffParams.N2oEffs[3];
										}
										else
										{
											effect3 = mEffParams.N2oEffs[2];
										}
										
										if(effect3 != null)
										{
											GameObject go = GameObject.Instantiate(effect3) as GameObject;
											go.transform.parent = effectNode;
											go.transform.localPosition = Vector3.zero;
											go.transform.localRotation = Quaternion.identity;
											n2oEffObj.Effect = go;
											n2oEffectsListPerfect.Add(n2oEffObj);
										}
									}
								}
							}
							mMapN2oEffectsList.Add(N2oEffectType.N2oPerfect,n2oEffectsListPerfect);
							
							List<N2oEffectObj> n2oEffectsListSmallBoost = new List<N2oEffectObj>();
							if(n2oEffRoot.FindChild(SMALL_N2OEFFECT_NAME) != null)
							{
								Transform n2oEffect1 = n2oEffRoot.FindChild(SMALL_N2OEFFECT_NAME);
								
								UnityEngine.Object effect1 = mEffParams.N2oEffs[4];
								
								for(int i = 0;i < MAX_N2OEFFECT_NUM;i++)
								{
									if(n2oEffect1.FindChild("Node" + (i + 1)) != null)
									{
										Transform effectNode = n2oEffect1.FindChild("Node" + (i + 1));
										
										N2oEffectObj n2oEffObj = new N2oEffectObj();
										if(effect1 != null)
										{
											GameObject go = GameObject.Instantiate(effect1) as GameObject;
											go.transform.parent = effectNode;
											go.transform.localPosition = Vector3.zero;
											go.transform.localRotation = Quaternion.identity;
											n2oEffObj.Effect = go;
											n2oEffectsListSmallBoost.Add(n2oEffObj);
										}
									}
								}
							}
							mMapN2oEffectsList.Add(N2oEffectType.BoostSmall,n2oEffectsListSmallBoost);
							
							// The start-boost group exists only for the host car and reuses the
							// N2o_Small mount nodes with the N2oEffs[5] prefab, so small and start
							// instances share the same nodes.
							if(vehicleMgr != null && vehicleMgr.IsHost(mRaceCar))
							{
								List<N2oEffectObj> n2oEffectsListStartBoost = new List<N2oEffectObj>();
								if(n2oEffRoot.FindChild(SMALL_N2OEFFECT_NAME) != null)
								{
									Transform n2oEffect1 = n2oEffRoot.FindChild(SMALL_N2OEFFECT_NAME);
									
									UnityEngine.Object effect1 = mEffParams.N2oEffs[5];
									
									for(int i = 0;i < MAX_N2OEFFECT_NUM;i++)
									{
										if(n2oEffect1.FindChild("Node" + (i + 1)) != null)
										{
											Transform effectNode = n2oEffect1.FindChild("Node" + (i + 1));
											
											N2oEffectObj n2oEffObj = new N2oEffectObj();
											if(effect1 != null)
											{
												GameObject go = GameObject.Instantiate(effect1) as GameObject;
												go.transform.parent = effectNode;
												go.transform.localPosition = Vector3.zero;
												go.transform.localRotation = Quaternion.identity;
												n2oEffObj.Effect = go;
												n2oEffectsListStartBoost.Add(n2oEffObj);
											}
										}
									}
								}
								mMapN2oEffectsList.Add(N2oEffectType.BoostStart,n2oEffectsListStartBoost);
							}
						}
					}
				}
			}
			
			// Freshly created instances begin with their Start, Still and Stop children hidden,
			// and any shockwave instances are recycled.
			_StopAllBoostEffs();
		}
	}
	
	///<summary>
	///开关尾灯
	///</summary>
	public override void BackLightOnOff(bool on)
	{
		// A light is toggled only when its active flag differs from the request, which avoids
		// redundant activation calls.
		if(mBLLight != null && mBLLight.gameObject.active != on)
		{
			NssTools.SetGameObjectActive(mBLLight,on);
		}
		
		if(mBRLight != null && mBRLight.gameObject.active != on)
		{
			NssTools.SetGameObjectActive(mBRLight,on);
		}
	}
	
	///<summary>
	///加载并播放氮气特效
	///</summary>
	void _SetBoostEffs(N2oEffectInfo effectInfo)
	{
		// When nitro visuals were never built or the car is out of effect range, nothing changes,
		// not even mCurEffectInfo, so Update keeps seeing the old phase.
		if(mMapN2oEffectsList == null || !NeedToShowEffect())
		{
			return;
		}
		
		//先把所有氮气关掉然后把自动氮气开起来
		_StopAllBoostEffs();
		mCurEffectInfo = effectInfo;
		
		if(mMapN2oEffectsList.ContainsKey(mCurEffectInfo.EffectType))
		{
			// Sound and shockwave are for the host car only: a shockwave on Start and Still, an
			// explosion sound on Start chosen by type, the nitro loop on Still, and on Stop the
			// loop ends and an ending sound plays.
			IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
			if(vehicleMgr != null && vehicleMgr.IsHost(mRaceCar))
			{
				if(mCurEffectInfo.EffectStatu != N2oEffectStatu.Stop)
				{
					_StartWindAccEffect();
				}
				
				if(mCurEffectInfo.EffectStatu == N2oEffectStatu.Start)
				{
					// miniboost is both the default and the choice for small and start boosts.
					SoundEffectType sound = SoundEffectType.miniboost;
					if(mCurEffectInfo.EffectType == N2oEffectType.BoostSmall || mCurEffectInfo.EffectType == N2oEffectType.BoostStart)
					{
						sound = SoundEffectType.miniboost;
					}
					else if(mCurEffectInfo.EffectType == N2oEffectType.N2oNormal)
					{
						sound = SoundEffectType.NitrogenRegularExplosion;			
					}
					else if(mCurEffectInfo.EffectType == N2oEffectType.N2oSuper)
					{
						sound = SoundEffectType.NitrogenSuperExplosion;
					}
					else if(mCurEffectInfo.EffectType == N2oEffectType.N2oPerfect)
					{
						sound = SoundEffectType.NitrogenPerfectExplosion;
					}
					
					if(ssAudioManager.Instance != null)
					{
						ssAudioManager.Instance.playEffect(sound, Vector3.zero, false);
					}
				}
				else if(mCurEffectInfo.EffectStatu == N2oEffectStatu.Still)
				{
					if(ssAudioManager.Instance != null)
					{
						ssAudioManager.Instance.playEffect(SoundEffectType.LoopNitrogen, Vector3.zero, true);
					}
				}
				else if(mCurEffectInfo.EffectStatu == N2oEffectStatu.Stop)
				{
					if(ssAudioManager.Instance != null)
					{
						ssAudioManager.Instance.StopEffect(SoundEffectType.LoopNitrogen);
						ssAudioManager.Instance.playEffect(SoundEffectType.EndingNitrogen, Vector3.zero, false);
					}
				}
			}
			
			//播放自动氮气的相应地阶段开始特效
			foreach(N2oEffectObj n2oEffectObj in mMapN2oEffectsList[mCurEffectInfo.EffectType])
			{
				if(effectInfo.EffectStatu == N2oEffectStatu.Start)
				{
					if(n2oEffectObj.Effect.transform.FindChild("Start") != null)
					{
						n2oEffectObj.Effect.transform.FindChild("Start").gameObject.SetActiveRecursively(true);
					}
				}
				//把model中N2oEffect中自动氮气的相应阶段的特效打开
				else if((effectInfo.EffectStatu == N2oEffectStatu.Still))
				{
					if(n2oEffectObj.Effect.transform.FindChild("Still") != null)
					{
						n2oEffectObj.Effect.transform.FindChild("Still").gameObject.SetActiveRecursively(true);
					}
				}
				//把model中N2oEffect中自动氮气的相应阶段的特效打开
				else if((effectInfo.EffectStatu == N2oEffectStatu.Stop))
				{
					if(n2oEffectObj.Effect.transform.FindChild("Stop") != null)
					{
						n2oEffectObj.Effect.transform.FindChild("Stop").gameObject.SetActiveRecursively(true);
					}
				}
			}
		}
	}
	
	///<summary>
	///关闭所有氮气
	///</summary>
	void _StopAllBoostEffs()
	{
		// Hides the three phase children on every instance of every group; with a null map only
		// the shockwave recycling below runs.
		if(mMapN2oEffectsList != null)
		{
			foreach (KeyValuePair<N2oEffectType, List<N2oEffectObj>> pair in mMapN2oEffectsList)
			{
				foreach(N2oEffectObj n2oEffObj in pair.Value)
				{
					if(n2oEffObj.Effect.transform.FindChild("Start") != null)
					{
						n2oEffObj.Effect.transform.FindChild("Start").gameObject.SetActiveRecursively(false);
					}
					
					if(n2oEffObj.Effect.transform.FindChild("Still") != null)
					{
						n2oEffObj.Effect.transform.FindChild("Still").gameObject.SetActiveRecursively(false);
					}
					
					if(n2oEffObj.Effect.transform.FindChild("Stop") != null)
					{
						n2oEffObj.Effect.transform.FindChild("Stop").gameObject.SetActiveRecursively(false);
					}
				}
			}
		}
		
		_StopWindAccEffect();
	}

	// 冲击波加速特效
	void _StartWindAccEffect()
	{
		// _SetBoostEffs recycles every slot through _StopAllBoostEffs before calling this, so the
		// slots filled here start out empty.
		bool showWindap = mShowEffect && NeedToShowEffect();
		if(showWindap)
		{
			if(mWindAccEffs == null)
				mWindAccEffs = new GameObject[4];
			
			GameObject windAccEff = null;
			GameObject carAccEff = null;

			// Small and start boosts reuse the perfect prefabs, but the car buffer is parented and
			// shown only for Perfect; for small and start it is stored in slot 3 without being
			// placed or activated here.
			if(mCurEffectInfo.EffectType == N2oEffectType.N2oPerfect || mCurEffectInfo.EffectType == N2oEffectType.BoostSmall ||  mCurEffectInfo.EffectType == N2oEffectType.BoostStart)
			{
				windAccEff = mResourceMgr.CreateInstance(mEffParams.PerfectWindAccelBufferEff);
				carAccEff = mResourceMgr.CreateInstance(mEffParams.PerfectCarAccelBufferEff);

				mWindAccEffs[0] = windAccEff;
				mWindAccEffs[3] = carAccEff;
			}
			else if(mCurEffectInfo.EffectType == N2oEffectType.N2oSuper)
			{
				windAccEff = mResourceMgr.CreateInstance(mEffParams.GreatWindAccelBufferEff);
				mWindAccEffs[1] = windAccEff;
			}
			else if(mCurEffectInfo.EffectType == N2oEffectType.N2oNormal)
			{
				windAccEff = mResourceMgr.CreateInstance(mEffParams.GoodWindAccelBufferEff);
				mWindAccEffs[2] = windAccEff;
			}

			if(windAccEff != null)
			{
				windAccEff.transform.parent = mRaceCar.GetTransform();
				windAccEff.transform.localPosition = Vector3.zero;
				windAccEff.transform.localRotation = Quaternion.identity;
			}

			if(windAccEff != null) windAccEff.SetActiveRecursively(true);

			if(mCurEffectInfo.EffectType == N2oEffectType.N2oPerfect && carAccEff != null)
			{
				carAccEff.transform.parent = mRaceCar.GetTransform();
				carAccEff.transform.localPosition = Vector3.zero;
				carAccEff.transform.localRotation = Quaternion.identity;
				carAccEff.SetActiveRecursively(true);
			}
		}
	}
	
	//停止冲击波加速
	void _StopWindAccEffect()
	{
		if(mWindAccEffs != null)
		{
			for( int i = 0 ; i < 4 ; ++i )
			{
				if(mWindAccEffs[i] != null)
				{
					mResourceMgr.RecycleInstance(mWindAccEffs[i]);
					mWindAccEffs[i] = null;
				}
			}
		}	
	}

	// 氮气喷射外所需喷射的赛车特效
	public override void AddRaceCarEffect(RaceCarEffectType effectType, float time)
	{
		IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
		bool showEff = mShowEffect && NeedToShowEffect();
		if(showEff)
		{
			// Three slots indexed by RaceCarEffectType, each holding one pooled instance; an
			// existing instance is reused and shown again, and every call restarts the shared
			// timer with time in seconds.
			if (mRaceCarEff == null)
				mRaceCarEff = new GameObject[3];
			
			if (mRaceCarEff != null)
			{
				if(mRaceCarEff[(int)effectType] == null)
					mRaceCarEff[(int)effectType] = mResourceMgr.CreateInstance(mEffParams.RaceCarEffs[((int)effectType)]);
				
				if(mRaceCarEff[(int)effectType] != null)
				{
					mRaceCarEff[(int)effectType].transform.parent = mRaceCar.GetRootGO().transform;
					mRaceCarEff[(int)effectType].transform.localPosition = Vector3.zero;
					mRaceCarEff[(int)effectType].transform.localRotation = Quaternion.identity;
					mRaceCarEff[(int)effectType].SetActiveRecursively(true);
				}
			
				// 控制特效显示时间
				mRaceCarEffTimer.Start(time);
			}
		}
	}
	// 播放玩家交通车碰撞效果
	public override void PlayCollisionEffect(Vector3 collisionPos, CollisionEffectType collisionType)
	{
		bool showEff = mShowEffect && NeedToShowEffect();
		if(showEff)
		{
			// Any previous collision instance goes back to the pool before a new one is made.
			if(mCarCollEff != null)
			{
				mResourceMgr.RecycleInstance(mCarCollEff);
			}
			
			IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
			// On the host car a new instance is chosen from CollisionEffs by the collision type's
			// integer value and is kept hidden until it is placed below.
			if (vehicleMgr.IsHost(mRaceCar) && mEffParams.CollisionEffs != null)
			{
				mCarCollEff = mResourceMgr.CreateInstance(mEffParams.CollisionEffs[((int)collisionType)]);
				mCarCollEff.transform.parent = mRaceCar.GetModel();
				mCarCollEff.SetActiveRecursively( false );
			}
			
			if(mCarCollEff != null)
			{
				mCarCollEff.transform.parent = mRaceCar.GetModel();
				// collisionPos is treated as a position local to the car model; the effect lasts
				// CAR_COLL_EFF_TIME seconds, counted by Update.
				mCarCollEff.transform.localPosition = collisionPos;
				mCarCollEff.transform.localRotation = Quaternion.identity;
	        	mCarCollEff.SetActiveRecursively( true );
				mCarCollEffTimer.Start(CAR_COLL_EFF_TIME);
				mShowCarCollEff = true;
			}
		}
	}
	
	bool NeedToShowEffect()
	{
		// The host car always passes; another car passes only while its model is within
		// mVehicleEffectDis of the player's vehicle. Example: with a distance of 50, a rival 60
		// units away gets no sparks, shockwave, nitro or car effects.
		bool needToShow = true;
		
		IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
		IVehicle myVehicle = vehicleMgr.GetMyVehicle();
		if (!vehicleMgr.IsHost(mRaceCar))
		{
			if (Vector3.Distance(mRaceCar.GetModelGO().transform.position,myVehicle.GetModelGO().transform.position) > mDriftSettingCfg.mVehicleEffectDis)
			{
				needToShow = false;
			}
		}
		
		return needToShow;
	}
}
