/*
 * Assembles a race car from a pooled root GameObject and moves it along a track curve each frame.
 * Initialize finds the chassis, model and wheel transforms and adds physics components where they
 * are missing. It then builds and wires the engine, picker, suspension, motion controller, ACC,
 * transmission, ECU and visual controller, so it must run before Update, LateUpdate, IsHost or any
 * subsystem property. Update and LateUpdate each keep their own accumulated time and skip work for
 * cars far from the player's vehicle, then pass the whole accumulated span to the subsystems in a
 * fixed order. Release tears this down and hands the GameObjects back to the resource cache.
 */
using System;
using UnityEngine;

public class NssRaceCar : IVehicle
{
    public const int WHEEL_NUM = 4;
    public const float GRAVITY_COEF = 9.8f;

    private const string WHEEL_FL = "FL";
    private const string WHEEL_FR = "FR";
    private const string WHEEL_BL = "BL";
    private const string WHEEL_BR = "BR";
    private const string CHASSIS_NAME = "Chassis";
    private const string CHASSIS_ANIMNAME = "Chassis_Animation";
    private const string MODEL_NAME = "Model";

    private const string PLAYER_CAR_LAYER = "DriftPlayerCar";

    private IVehicleActionMgr mActionMgr;

    private GameObject mCarRootGO;
    private Transform mTransform;
    private Transform mChassis;
    private Transform mModel;
    private BoxCollider mBoxCollider;
    private NssRaceCarParams mParams;
    private NssRaceCarPicker mPicker;
    private NssRaceCarSuspension mSuspension;
    private NssRaceCarTrackMotionCtrl mMotionCtrl;
    private NssRaceCarECU mECU;
    private NssRaceCarACC mACC;
    private NssRaceCarVisualCtrl mVisualCtrl;
    private NssVehiclePickGroundLerper mPickLerper = new NssVehiclePickGroundLerper();
    private NssRaceCarTransmission mTransmission;
    private NssRaceCarEngine mEngine;
    private Rigidbody mRigidBody;
    private NssCurveSampler mCurveSampler;

    private ActorType mActorType = ActorType.ActorTypePlayer;
    private NssRaceCarParamsWrap mParamsWarp;
    private SSRes.DrifRaceCarParams mDataRes;

    private float mCarWidth;

    private Vector3 mTrackPos = Vector3.zero;

    private SDriftSettingConfig mSettingConfig;
    /// <summary>
    /// Time accumulated since Update last passed the throttle; it is reset only after a full
    /// update, so a skipped car later receives the whole skipped span as one step.
    /// </summary>
    private float mfUpdateTick = 0;
    private float mfLastUpdateTick = 0;
    /// <summary>
    /// Player's own vehicle, fetched lazily on the first TimeToUpdate call and used as the
    /// reference point for distance throttling.
    /// </summary>
    private IVehicle mMyVehicle;

    /// <summary>
    /// Length of curve 0, set in Initialize; distances are wrapped against it so the track behaves
    /// as a loop.
    /// </summary>
    private float mCurveDistance;
    /// <summary>
    /// Random extra delay in [0, mVehicleUpdateTick) for each car, so that distant cars reach their
    /// throttled update on different frames.
    /// </summary>
    private float mRandomAddTick;

    private float mUpdateLogTick = 0;

    public NssRaceCar(NssRaceCarParams _params, GameObject rootGO, ActorType type)
    {
        mActorType = type;
        mParams = _params;
        mCarRootGO = rootGO;
        mTransform = mCarRootGO.transform;
        mActionMgr = new VehicleActionMgr();

        mActionMgr.Init(this);

        mSettingConfig = GamePub.GetInstance().GetModule<IDriftSetting>().GetDriftSettingConfig();

        mRandomAddTick = UnityEngine.Random.Range(0.0f, mSettingConfig.mVehicleUpdateTick);
    }

    public GameObject GetRootGO()
    {
        return mCarRootGO;
    }

    /// <summary>
    /// Subsystems and the curve sampler are released first. The car is then unregistered from the
    /// chase-detector and N2o managers and moved to y = -10. Last, the params and root GameObjects
    /// go back to the cache. The sampler is detached before Destroy, which Unity defers to the end
    /// of the frame, so it is no longer a child when the params object is recycled.
    /// </summary>
    public void Release()
    {
        if (null != mECU)
        {
            mECU.Release();
        }

        if (null != mCurveSampler)
        {
            GameObject go = mCurveSampler.gameObject;
            go.transform.parent = null;
            GameObject.Destroy(go);
            mCurveSampler = null;
        }

        if (null != mVisualCtrl)
        {
            mVisualCtrl.Release();
        }

        IChaseDetectorMgr chaseMgr = GamePub.GetInstance().GetModule<IChaseDetectorMgr>();
        if (null != chaseMgr)
        {
            IRaceCarChaseDetector detector = chaseMgr.GetChaseDetector(this);
            if (null != detector)
            {
                chaseMgr.RemoveChaseDetector(detector);
            }
        }

        IN2oMgr n2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
        if (n2oMgr != null)
        {
            n2oMgr.RemoveN2oUnit(this);
        }

        if (null != mCarRootGO)
        {
            mCarRootGO.transform.position = new Vector3(0, -10.0f, 0);
        }

        ICacheResMgr cacheMgr = GamePub.GetInstance().GetModule<ICacheResMgr>();
        if (null != mParams)
        {
            cacheMgr.RecycleInstance(mParams.gameObject);
        }
        cacheMgr.RecycleInstance(mCarRootGO);
        mDataRes = null;
    }

    /// <summary>
    /// Receives the accumulated time, not the frame delta. The player's car always updates. When
    /// statistics exist, a car within 100 units of the start line updates as well. Any other car
    /// farther than mVehicleUpdateDis from the player waits until its accumulated time reaches
    /// mVehicleUpdateTick plus its random offset. Distances wrap on the loop: on a curve 1000 long,
    /// positions 950 and 20 differ by 930, and Mathf.Min(930, 70) gives 70.
    /// </summary>
    private bool TimeToUpdate(float DeltaTime)
    {
        if (null == mMyVehicle)
        {
            mMyVehicle = GamePub.GetInstance().GetModule<IVehicleMgr>().GetMyVehicle();
        }

        if (DeltaTime <= 0.0f || DeltaTime < 0.00001f)
            return false;

		if (mMyVehicle == this)
            return true;

        // mDataMgr is first set in Update, so the start-line check is skipped until then.
        if (null != mDataMgr)
        {
            float dataDist = ACC.GetRoadPosition().fDistance - mDataMgr.GetStartLineLength();

            if (dataDist < 0)
                dataDist = -dataDist;

            dataDist = Mathf.Min(dataDist, mCurveDistance - dataDist);

            if (dataDist < 100)
                return true;
        }

        float roadDist = ACC.GetRoadPosition().fDistance - mMyVehicle.ACC.GetRoadPosition().fDistance;

        if (roadDist < 0)
            roadDist = -roadDist;

        roadDist = Mathf.Min(roadDist, mCurveDistance - roadDist);

		if (roadDist > mSettingConfig.mVehicleUpdateDis && DeltaTime < mSettingConfig.mVehicleUpdateTick + mRandomAddTick)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false when throttled, and mfUpdateTick keeps growing. The ACC runs before motion so
    /// that mPreTurnAngle holds this step's angle. Velocity is read before UpdateMotion so the
    /// suspension sees both old and new values. The transform is placed before the picker samples
    /// the ground, and ClearInnerData runs last, after every reader of the motion data.
    /// </summary>
    public bool Update(float deltaTime)
    {
        if (null == mDataMgr)
        {
            mDataMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
        }

        mfUpdateTick += deltaTime;

        bool bUpdate = TimeToUpdate(mfUpdateTick);
        if (!bUpdate)
        {
            return false;
        }

        mActionMgr.Update(mfUpdateTick);

        Transform tCarTransform = GetTransform();
        Vector3 oldTrackPos = tCarTransform.position;

        // Calculate vehicle acceleration navi.
        mACC.Update(tCarTransform, mfUpdateTick);

        // read steer info to cal. motion.
        VehicleSteerDir steerDir = VehicleSteerDir.None;
        float steerVal = 0;
        mMotionCtrl.GetSteerInfo(out steerDir, out steerVal);

        // calculate motion..
        Vector3 lastLinearVel = mMotionCtrl.LinearVel;

        mMotionCtrl.MotionParams.mPreTurnAngle = mACC.ACCTurnAngle;
        mMotionCtrl.UpdateMotion(mACC.GetCurrentAutoNaviCurve(), mfUpdateTick);


        if (mIsHost)
        {
            // The host log line repeats roughly every two seconds of accumulated update time.
            if (mUpdateLogTick >= 2.0f)
            {
                ssLogger.Log("host Vehicle Update");
                mUpdateLogTick = 0;
            }

            mUpdateLogTick += mfUpdateTick;

            mDataMgr.DriftGameData._SpeedMax1.Value = (int)mMotionCtrl.mTotalSpeedMax;
            mDataMgr.DriftGameData._NormalSpeedMax.Value = (int)mMotionCtrl.mEngineSpeedMax;
        }

        // Uses the car's up vector from before this step's repositioning only when both the pick
        // lerper and the suspension report ground contact; otherwise world up keeps LookAt level.
        Vector3 upVector = (mPickLerper.IsPickGround && mSuspension.IsOnGround) ? tCarTransform.up : Vector3.up;

        Vector3 curveTrackPos = mMotionCtrl.TrackCurvePoint + mMotionCtrl.TrackCurveOffset;
        Vector3 trackOffsetDelta = curveTrackPos - mTrackPos;
        mTrackPos = curveTrackPos;

        // The car is placed on the lane point plus the collision hit offset and aimed at the
        // motion controller's look-at point; the ground pick below samples from this new pose.
        tCarTransform.position = mTrackPos + mMotionCtrl.mHitDeltaPose;
        tCarTransform.LookAt(mMotionCtrl.LookatPos, upVector);

        mPicker.PickLayers = mParams.PickLayers;
        mPicker.UpdateCarPick(mfUpdateTick);

        mSuspension.InputParams.mCurrLinearVel = mMotionCtrl.LinearVel;
        mSuspension.InputParams.mLastLinearVel = lastLinearVel;
        mSuspension.InputParams.mRoadPicker = mPicker;
        mSuspension.InputParams.mSteerDir = steerDir;
        mSuspension.InputParams.mSteerVal = steerVal;
        mSuspension.InputParams.mIsDrifting = mMotionCtrl.IsDrifting;
        mSuspension.InputParams.mIsDriftSliding = mMotionCtrl.IsDriftSliding;

        // lerp car model's position to fit the ground.
        mSuspension.UpdateSuspension(mfUpdateTick);

        mPickLerper.FixChassisPickGround(tCarTransform, mSuspension.OutputData.ChassisAdjustOffset,
            mSuspension.OutputData.ChassisAdjusRotate, mfUpdateTick);

        mVisualCtrl.Update(mfUpdateTick);
        mECU.Update(mfUpdateTick);

        mMotionCtrl.ClearInnerData();

        mfUpdateTick = 0;

        return true;
    }

    /// <summary>
    /// Keeps its own accumulator and throttle check, separate from Update, so the suspension and
    /// visual late updates receive the time since their own last run.
    /// </summary>
    public void LateUpdate(float deltaTime)
    {
        mfLastUpdateTick += deltaTime;

        bool bUpdate = TimeToUpdate(mfLastUpdateTick);
        if (!bUpdate)
        {
            return;
        }

        mSuspension.LateUpdate(mfLastUpdateTick);
        mVisualCtrl.LateUpdate(mfLastUpdateTick);

        mfLastUpdateTick = 0.0f;
    }

    public SSRes.DrifRaceCarParams GetDataRes()
    {
        return mDataRes;
    }

    /// <summary>
    /// The subsystems must be built after the chassis, model, wheels and Rigidbody are found.
    /// When no BoxCollider exists, the fallback width is read from mSuspension after it is built.
    /// </summary>
    public void Initialize(IRoadMap m, NssTrackLaneParams tlp, SSRes.DrifRaceCarParams dp, 
            NssRaceCarAnimParams anims, NssRaceCarEffectParams effects)
    {
        this.mDataRes = dp;
        // Only curve 0 of the group is used, and its length becomes the loop length that
        // TimeToUpdate wraps against.
        this.mCurveDistance = m.GetTrackCurveGroup().GetCurve(0).CurveLength;
        // A sampler already under the params object is reused; otherwise one named "Curve" is
        // created there.
        mCurveSampler = mParams.GetComponentInChildren<NssCurveSampler>();
        if (null == mCurveSampler)
        {
            GameObject go = new GameObject("Curve");
            go.transform.parent = mParams.transform;
            mCurveSampler = go.AddComponent<NssCurveSampler>();
        }

        mParamsWarp = new NssRaceCarParamsWrap(mParams, mCurveSampler);
        if (null == dp)
        {
            mParamsWarp.Init();
        }
        else
        {
            mParamsWarp.Init(dp);
        }

        mChassis = mCarRootGO.transform.FindChild(CHASSIS_NAME);

        // reclaim mCarRootGO as beginning.
        mCarRootGO.transform.position = Vector3.zero;
        mCarRootGO.transform.rotation = Quaternion.identity;

        Animation[] anis = mCarRootGO.GetComponentsInChildren<Animation>();
        foreach (Animation ani in anis)
        {
            ani.Rewind();
        }

        // The root must hold a child named Chassis or Chassis_Animation, and that chassis a child
        // named Model; both are dereferenced without checks.
        if (null == mChassis)
        {
            mChassis = mCarRootGO.transform.FindChild(CHASSIS_ANIMNAME);
        }
        mChassis.localPosition = Vector3.zero;
        mChassis.localRotation = Quaternion.identity;

        mModel = mChassis.FindChild(MODEL_NAME);
        mModel.localPosition = Vector3.zero;
        mModel.localRotation = Quaternion.identity;

        mParams.FLWheel = mChassis.FindChild(WHEEL_FL);
        mParams.FRWheel = mChassis.FindChild(WHEEL_FR);
        mParams.BLWheel = mChassis.FindChild(WHEEL_BL);
        mParams.BRWheel = mChassis.FindChild(WHEEL_BR);

        // A Rigidbody added here has position and rotation frozen and no gravity, so physics
        // cannot move it and Update alone places the transform; continuous detection is used for
        // fast motion.
        mRigidBody = mModel.gameObject.GetComponent<Rigidbody>();
        if (null == mRigidBody)
        {
            mRigidBody = mModel.gameObject.AddComponent<Rigidbody>();

            mRigidBody.useGravity = false;
            mRigidBody.isKinematic = false;
            mRigidBody.constraints = RigidbodyConstraints.FreezePosition |
                RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY |
                RigidbodyConstraints.FreezeRotationZ;
            mRigidBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        }

        NssCollisionBaseObject baseObj = mModel.gameObject.GetComponent<NssCollisionBaseObject>();
        if (null == baseObj)
        {
            baseObj = mModel.gameObject.AddComponent<NssCollisionBaseObject>();
        }

        if (null != baseObj)
        {
            baseObj.mCollisionType = CollisionObjectType.Car;
        }

        // Width comes from the collider's X size; with no collider it is taken from the suspension
        // after the suspension is built.
        mBoxCollider = mModel.gameObject.GetComponent<BoxCollider>();
        if (null != mBoxCollider)
        {
            mCarWidth = mBoxCollider.size.x;
        }
        else
        {
            Logger.DebugLog("==============================mBoxCollider  is null ================");
        }

        NssRaceCarCollisionParams collParam = null;
        // Collision parameters are filled only when the component is added here; an existing one
        // is left unchanged.
        if (null == mCarRootGO.GetComponent<NssRaceCarCollisionParams>())
        {
            collParam = mCarRootGO.AddComponent<NssRaceCarCollisionParams>();
        }

        if (null != collParam)
        {
            collParam.CarMass = mParams.CollisionCoef;

            if (null != mBoxCollider)
            {
                collParam.CarLength = mBoxCollider.size.z;
                collParam.CarWidth = mBoxCollider.size.x;
            }
        }

        // The suspension must exist before the width fallback, and the motion controller before
        // the ACC, which receives it in its constructor. The Initialize calls that follow
        // cross-link the subsystems once all of them exist.
        mEngine = new NssRaceCarEngine(this, mParams);
        mPicker = new NssRaceCarPicker(this, mParams);
        mSuspension = new NssRaceCarSuspension(this, mParams);
        if (null == mBoxCollider)
        {
            mCarWidth = mSuspension.HWheelAxis;
        }
        mMotionCtrl = new NssRaceCarTrackMotionCtrl(mParams, this);
        mACC = new NssRaceCarACC(this, mParams, mMotionCtrl);
        mTransmission = new NssRaceCarTransmission(this, mParams);
        mECU = new NssRaceCarECU(this);
        mVisualCtrl = new NssRaceCarVisualCtrl(this, mParams);

        mACC.SetAutoNaviCurveGroup(m.GetTrackCurveGroup());
        mACC.SetTrackBendGroup(m.GetTrackBendGroup());
        mTransmission.Initialize(mEngine, mMotionCtrl,
            mACC, mCurveSampler);
        mMotionCtrl.Initialize(mTransmission, mACC, mSuspension, mCurveSampler);
        mVisualCtrl.Initialize(mChassis, anims, effects, mSuspension, mMotionCtrl);
        mECU.Initialize(mTransmission, mMotionCtrl, mSuspension, mVisualCtrl);

        if (effects.EnableSound)
        {
            mECU.SetSound(effects.EngineSound, effects.GearSound, 
                effects.TireFriction, effects.WndSound, effects.BorderCollSound);
        }

    }

    public Transform GetTransform()
    {
        return mTransform;
    }

    public Transform GetChassis()
    {
        return mChassis;
    }

    public Transform GetModel()
    {
        return mModel;
    }

    public GameObject GetModelGO()
    {
        return mModel.gameObject;
    }

    public NssRaceCarParams GetRaceCarParams()
    {
        return mParams;
    }

    public NssRaceCarParamsWrap GetParamsWrap()
    {
        return mParamsWarp;
    }

    public object Exec(string msg, object param)
    {
        return null;
    }

    public void OnDrawGizmos()
    {
        mACC.DebugDraw();
        mSuspension.OnDrawGizmos();
        mMotionCtrl.DrawDebug();
    }

    public IVehicleECU ECU
    {
        get { return this.mECU; }
    }

    public IVehicleACC ACC
    {
        get { return this.mACC; }
    }

    public IVehicleMotionCtrl MotionCtrl
    {
        get { return this.mMotionCtrl; }
    }

    public IVehicleVisualCtrl VisualCtrl
    {
        get { return this.mVisualCtrl; }
    }

    public NssVehicleSuspension Suspension
    {
        get { return mSuspension; }
    }

    public NssVehiclePickGroundLerper PickGroundLerper
    {
        get { return mPickLerper; }
    }

    public IVehicleActionMgr ActionMgr
    {
        get { return mActionMgr; }
    }

    public BoxCollider Collider
    {
        get { return mBoxCollider; }
    }

    public float CarWidth
    {
        get
        {
            return mCarWidth;
        }
    }

    public ActorType GetActorType()
    {
        return mActorType;
    }

    /// <summary>
    /// Needs Initialize first because it uses mChassis. Becoming host moves the whole hierarchy to
    /// the DriftPlayerCar layer. Leaving host sets every object to layer 0 and then restores the
    /// chassis subtree to the layer recorded while not host. That layer is re-recorded whenever the
    /// previous value was false, including a false-to-false set.
    /// </summary>
    public bool IsHost
    {
        get
        {
            return mIsHost;
        }
        set
        {
            if (!mIsHost)
            {
                mChassisLayerOrg = mChassis.gameObject.layer;
            }
            mIsHost = value;
            if (mIsHost)
            {
                NssTools.SetGameObjectLayerRec(mTransform, LayerMask.NameToLayer(PLAYER_CAR_LAYER));
            }
            else
            {
                NssTools.SetGameObjectLayerRec(mTransform, 0);
                NssTools.SetGameObjectLayerRec(mChassis, mChassisLayerOrg);
            }
        }
    }

    private bool mIsHost = false;

    /// <summary>
    /// Public so that NssRaceCarACC can write race statistics; it stays null until the first Update
    /// fetches it.
    /// </summary>
    public IDataStatisticsMgr mDataMgr = null;

    private int mChassisLayerOrg = 0;

}
