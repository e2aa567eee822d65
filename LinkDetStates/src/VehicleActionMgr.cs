using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the AI actions of one drift car (drift, steer, speed up, slow down, cruise, lane move, added
/// steering). An action is addressed by its parameter object: DoAction hands the parameters to the
/// action of the parameter's ActionID and starts it, FlushActionParams only updates a running one,
/// TerminateAction stops it. Running actions are driven every update and end by themselves when
/// their time is up or their goal is reached.
/// </summary>
public class VehicleActionMgr : IVehicleActionMgr
{
    private IVehicle mVehicle;
    /// <summary>
    /// One action object per ActionID is reused for every call. A second DoAction of the same ID
    /// reuses the running action instead of running a second one.
    /// </summary>
    private readonly Dictionary<int, IVehicleAction> mActions = new Dictionary<int, IVehicleAction>();

    public void Init(IVehicle vhc)
    {
        mVehicle = vhc;
        // Init again drops every old action, running or not, so nothing carries over from an
        // earlier car.
        mActions.Clear();
        mActions[(int)VehicleActionID.ActionDrift] = new DriftAction();
        mActions[(int)VehicleActionID.ActionSteer] = new SteerAction();
        mActions[(int)VehicleActionID.ActinSpeedUp] = new SpeedUpAction();
        mActions[(int)VehicleActionID.ActionSpeedDown] = new SpeedDownAction();
        mActions[(int)VehicleActionID.ActionCrusie] = new CruiseAction();
        mActions[(int)VehicleActionID.ActionLaneMove] = new LaneMoveAction();
        mActions[(int)VehicleActionID.ActionAddSteer] = new AddSteerAction();
    }

    public void Update(float deltaTime)
    {
        // Actions that end inside Update only clear a flag and never touch the dictionary, so
        // enumerating Values stays valid.
        foreach (IVehicleAction action in mActions.Values)
        {
            if (action.IsRunning)
            {
                action.Update(deltaTime);
            }
        }
    }

    /// <summary>
    /// T must be the parameter interface itself, e.g. ISteerActionParam, not a concrete class. Any
    /// other type throws ArgumentException.
    /// </summary>
    public T NewActionParam<T>() where T : IVehicleActionParam
    {
        Type t = typeof(T);
        IVehicleActionParam param;
        if (t == typeof(IDriftActionParam)) param = new DriftActionParam();
        else if (t == typeof(ISteerActionParam)) param = new SteerParam();
        else if (t == typeof(ISpeedUpActionParam)) param = new SpeedUpParam();
        else if (t == typeof(ISpeedDownActionParam)) param = new SpeedDownParam();
        else if (t == typeof(ICruiseActionParam)) param = new CruiseParam();
        else if (t == typeof(ILaneMoveActionParam)) param = new LaneMoveParam();
        else if (t == typeof(ICarAddSteerActionParam)) param = new AddSteerParam();
        else throw new ArgumentException("No vehicle action takes parameters of type " + t.Name);
        // The cast holds because each branch creates the class that implements the interface asked
        // for.
        return (T)param;
    }

    IVehicleAction ActionOf(IVehicleActionParam param)
    {
        IVehicleAction action;
        // A null param, or an ActionID with no registered action, gives null, so the callers below
        // do nothing for it.
        return param != null && mActions.TryGetValue(param.ActionID, out action) ? action : null;
    }

    public void DoAction(IVehicleActionParam param)
    {
        IVehicleAction action = ActionOf(param);
        if (action == null)
        {
            return;
        }
        // Parameters go in before Start because Start reads them and uses mVehicle. On a running
        // action this restarts it, which resets its timer and lane target.
        action.FlushParam(mVehicle, param);
        action.Start();
    }

    public void FlushActionParams(IVehicleActionParam param)
    {
        IVehicleAction action = ActionOf(param);
        if (action != null)
        {
            // Only swaps the parameters and starts nothing. A running drift or cruise applies them
            // at once. Speed down, lane move and added steer read them on their next Update, but
            // keep the time and lane target taken at Start.
            action.FlushParam(mVehicle, param);
        }
    }

    public void TerminateAction(IVehicleActionParam param)
    {
        IVehicleAction action = ActionOf(param);
        // Terminate's side effects (drift off, cruise off, steer reset) happen only for a running
        // action.
        if (action != null && action.IsRunning)
        {
            action.Terminate();
        }
    }

    public bool IsActionRunning(IVehicleActionParam param)
    {
        IVehicleAction action = ActionOf(param);
        return action != null && action.IsRunning;
    }

    #region Parameters

    /// <summary>
    /// The action keeps the parameter object by reference, so setting values on it later changes
    /// what a running action reads. Clone gives a shallow copy.
    /// </summary>
    private class SteerParam : ISteerActionParam
    {
        public VehicleSteerDir mSteerDir;
        public float mSteerVal;
        public int ActionID { get { return (int)VehicleActionID.ActionSteer; } }
        public VehicleSteerDir SteerDir { set { mSteerDir = value; } }
        public float SteerVal { set { mSteerVal = value; } }
        public T Clone<T>() where T : IVehicleActionParam { return (T)(object)MemberwiseClone(); }
    }

    private class SpeedUpParam : ISpeedUpActionParam
    {
        public float mAcceleration;
        public int ActionID { get { return (int)VehicleActionID.ActinSpeedUp; } }
        public float Acceleration { set { mAcceleration = value; } }
        public T Clone<T>() where T : IVehicleActionParam { return (T)(object)MemberwiseClone(); }
    }

    private class SpeedDownParam : ISpeedDownActionParam
    {
        public float mDuration;
        public float mDeceleration;
        /// <summary>
        /// Clone copies this reference, so clones share the same effect manager.
        /// </summary>
        public IVehicleEffectMgr mEffMgr;
        public int ActionID { get { return (int)VehicleActionID.ActionSpeedDown; } }
        public float Duration { set { mDuration = value; } }
        public float Deceleration { set { mDeceleration = value; } }
        public IVehicleEffectMgr EffMgr { set { mEffMgr = value; } }
        public T Clone<T>() where T : IVehicleActionParam { return (T)(object)MemberwiseClone(); }
    }

    private class CruiseParam : ICruiseActionParam
    {
        public bool mCruiseOn;
        public float mCruiseSpeed;
        public int ActionID { get { return (int)VehicleActionID.ActionCrusie; } }
        public bool CruiseOn { set { mCruiseOn = value; } }
        public float CruiseSpeed { set { mCruiseSpeed = value; } }
        public T Clone<T>() where T : IVehicleActionParam { return (T)(object)MemberwiseClone(); }
    }

    private class LaneMoveParam : ILaneMoveActionParam
    {
        public VehicleSteerDir mRelativeSteerDir;
        public int mMoveLaneNum;
        public VehicleLaneMoveType mLaneMoveType;
        /// <summary>
        /// Lane move ends once the car is within this distance of the target lane's offset.
        /// </summary>
        public float mErrorRange = 0.2f;
        public bool mASAP;
        /// <summary>
        /// Zero or below means no time limit.
        /// </summary>
        public float mDuration;
        public int ActionID { get { return (int)VehicleActionID.ActionLaneMove; } }
        public VehicleSteerDir RelativeSteerDir { set { mRelativeSteerDir = value; } }
        public int MoveLaneNum { set { mMoveLaneNum = value; } }
        public VehicleLaneMoveType LaneMoveType { set { mLaneMoveType = value; } }
        public float ErrorRange { set { mErrorRange = value; } }
        public bool ASAP { set { mASAP = value; } }
        public float Duration { set { mDuration = value; } }
        public T Clone<T>() where T : IVehicleActionParam { return (T)(object)MemberwiseClone(); }
    }

    private class AddSteerParam : ICarAddSteerActionParam
    {
        public float mTime;
        public float mAddSteerVal;
        public int ActionID { get { return (int)VehicleActionID.ActionAddSteer; } }
        public float Time { set { mTime = value; } }
        public float AddSteerVal { set { mAddSteerVal = value; } }
        public T Clone<T>() where T : IVehicleActionParam { return (T)(object)MemberwiseClone(); }
    }

    #endregion

    #region Actions

    /// <summary>
    /// Shared run flag and vehicle. mVehicle is set only by FlushParam, so an action must be
    /// flushed before it is started.
    /// </summary>
    private abstract class ActionBase : IVehicleAction
    {
        protected IVehicle mVehicle;
        /// <summary>
        /// Set by Start and cleared by Terminate or by an action's own Update. The manager calls
        /// Update only while it is set.
        /// </summary>
        protected bool mRunning;

        public bool IsRunning { get { return mRunning; } }

        public virtual void Start()
        {
            mRunning = true;
        }

        public virtual void Terminate()
        {
            mRunning = false;
        }

        public void FlushParam(IVehicle v, IVehicleActionParam p)
        {
            mVehicle = v;
            TakeParam(p);
        }

        protected abstract void TakeParam(IVehicleActionParam p);
        public abstract void Update(float deltaTime);
    }

    /// <summary>Hands the drift parameters to the motion control; terminating ends the drift.</summary>
    private class DriftAction : ActionBase
    {
        private DriftActionParam mParam;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as DriftActionParam;
            if (mRunning && mVehicle != null)
            {
                // A running drift takes new parameters at once; otherwise they wait for Start.
                mVehicle.MotionCtrl.ToggleDrift(mParam);
            }
        }

        public override void Start()
        {
            base.Start();
            // There is no null check here because DoAction always runs FlushParam first, which
            // sets mVehicle.
            mVehicle.MotionCtrl.ToggleDrift(mParam);
        }

        public override void Terminate()
        {
            base.Terminate();
            if (mVehicle != null)
            {
                // Ends the drift with the same call that started it, passing null.
                mVehicle.MotionCtrl.ToggleDrift(null);
            }
        }

        public override void Update(float deltaTime)
        {
            // Because the parameters are held by reference, clearing the direction and handbrake
            // on that object ends the drift on the next update.
            if (mVehicle != null && mParam != null && mParam.mDriftDir == VehicleSteerDir.None && !mParam.mHandbrake)
            {
                Terminate();
            }
        }
    }

    /// <summary>Sets the steering of the frame.</summary>
    private class SteerAction : ActionBase
    {
        private SteerParam mParam;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as SteerParam;
        }

        public override void Start()
        {
            base.Start();
            if (mParam != null)
            {
                mVehicle.MotionCtrl.Steer(mParam.mSteerDir, mParam.mSteerVal);
            }
        }

        public override void Update(float deltaTime)
        {
            // One-shot: the steer is applied in Start, and the first Update clears the flag.
            // IsActionRunning is true only until the manager's next Update.
            mRunning = false;
        }
    }

    /// <summary>Throttle for the current frame only; the tree asks again every frame it wants speed.</summary>
    private class SpeedUpAction : ActionBase
    {
        private SpeedUpParam mParam;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as SpeedUpParam;
        }

        public override void Start()
        {
            base.Start();
            if (mParam != null)
            {
                mVehicle.MotionCtrl.Accelerate(mParam.mAcceleration);
            }
        }

        public override void Update(float deltaTime)
        {
            // One-shot like steer: the throttle is applied in Start and the flag is cleared on the
            // next Update.
            mRunning = false;
        }
    }

    /// <summary>Brakes with the given deceleration for Duration seconds.</summary>
    private class SpeedDownAction : ActionBase
    {
        private SpeedDownParam mParam;
        private float mLeftTime;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as SpeedDownParam;
        }

        public override void Start()
        {
            base.Start();
            // Without parameters the time is 0, so the first Update ends the action without
            // braking.
            mLeftTime = mParam != null ? mParam.mDuration : 0f;
        }

        public override void Update(float deltaTime)
        {
            // The check comes before braking. Example: Duration 0.5 with 0.2 s frames brakes at
            // 0.5, 0.3 and 0.1 left (three frames), then ends on the fourth.
            if (mParam == null || mLeftTime <= 0f)
            {
                Terminate();
                return;
            }
            mVehicle.MotionCtrl.Decelerate(mParam.mDeceleration);
            mLeftTime -= deltaTime;
        }
    }

    /// <summary>Switches the car's cruise control; it stays as set until switched again.</summary>
    private class CruiseAction : ActionBase
    {
        private CruiseParam mParam;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as CruiseParam;
            if (mRunning)
            {
                Apply();
            }
        }

        public override void Start()
        {
            base.Start();
            Apply();
        }

        void Apply()
        {
            if (mParam != null && mVehicle != null)
            {
                mVehicle.ACC.SetCruice(mParam.mCruiseOn, mParam.mCruiseSpeed);
                // Parameters that switch cruise off leave the action not running without going
                // through Terminate.
                mRunning = mParam.mCruiseOn;
            }
        }

        public override void Terminate()
        {
            base.Terminate();
            if (mVehicle != null)
            {
                // Terminate always switches cruise off with speed 0, whatever the parameters said.
                mVehicle.ACC.SetCruice(false, 0f);
            }
        }

        public override void Update(float deltaTime)
        {
            // If cruise was switched off elsewhere, the action stops without calling SetCruice
            // again.
            if (!mVehicle.ACC.IsCruise)
            {
                mRunning = false;
            }
        }
    }

    /// <summary>
    /// Steers into another lane: a relative move goes MoveLaneNum lanes to the given side, an
    /// absolute one to lane MoveLaneNum. It ends once the car is within ErrorRange of the lane
    /// centre or after Duration seconds (when one is set); ASAP steers at full lock.
    /// </summary>
    private class LaneMoveAction : ActionBase
    {
        private LaneMoveParam mParam;
        private int mTargetLane;
        private float mElapsed;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as LaneMoveParam;
        }

        static NssTrackLaneParams Lanes
        {
            get
            {
                // Looked up in Start and on every Update. With no road map the move ends.
                IRoadMap roadMap = GamePub.GetInstance().GetModule<IRoadMap>();
                return roadMap != null ? roadMap.GetTrackLane() : null;
            }
        }

        public override void Start()
        {
            base.Start();
            mElapsed = 0f;
            NssTrackLaneParams lanes = Lanes;
            if (mParam == null || lanes == null)
            {
                Terminate();
                return;
            }
            // The target is fixed from the lane the car is in at Start; later FlushActionParams do
            // not move it.
            int current = lanes.Offset2LaneID(mVehicle.ACC.GetCurrentAutoNaviCurveOffset());
            if (mParam.mLaneMoveType == VehicleLaneMoveType.Absolute)
            {
                mTargetLane = mParam.mMoveLaneNum;
            }
            else if (mParam.mRelativeSteerDir == VehicleSteerDir.Left)
            {
                // Left lowers the lane ID and right raises it. Example: from lane 2, moving two
                // lanes left targets lane 0.
                mTargetLane = current - mParam.mMoveLaneNum;
            }
            else if (mParam.mRelativeSteerDir == VehicleSteerDir.Right)
            {
                mTargetLane = current + mParam.mMoveLaneNum;
            }
            else
            {
                // A relative move with no side, or move type None, keeps the current lane, so the
                // car only steers back to the lane's offset.
                mTargetLane = current;
            }
            // Example: with MaxLaneID 4, moving 3 right from lane 3 targets lane 4. Absolute
            // targets are clamped too.
            mTargetLane = Mathf.Clamp(mTargetLane, lanes.MinLaneID, lanes.MaxLaneID);
        }

        public override void Terminate()
        {
            base.Terminate();
            if (mVehicle != null)
            {
                // Steer is reset on every end, including arrival, so the car does not keep the
                // last steer.
                mVehicle.MotionCtrl.Steer(VehicleSteerDir.None, 0f);
            }
        }

        public override void Update(float deltaTime)
        {
            NssTrackLaneParams lanes = Lanes;
            if (mParam == null || lanes == null)
            {
                Terminate();
                return;
            }
            mElapsed += deltaTime;
            // A positive diff means the target lies to the right and is steered Right below.
            float diff = lanes.LaneID2Offset(mTargetLane) - mVehicle.ACC.GetCurrentAutoNaviCurveOffset();
            // The range check comes first, so arriving ends the move on this frame even when the
            // time is also up.
            if (Mathf.Abs(diff) <= mParam.mErrorRange || (mParam.mDuration > 0f && mElapsed >= mParam.mDuration))
            {
                Terminate();
                return;
            }
            // Steer scales with distance: half a lane width away gives 0.5, a lane or more gives
            // 1. A width of zero or less falls back to full lock.
            float steer = mParam.mASAP || lanes.LaneWidth <= 0f ? 1f : Mathf.Clamp01(Mathf.Abs(diff) / lanes.LaneWidth);
            mVehicle.MotionCtrl.Steer(diff > 0f ? VehicleSteerDir.Right : VehicleSteerDir.Left, steer);
        }
    }

    /// <summary>Adds steering (positive to the right) on top of the driving for Time seconds.</summary>
    private class AddSteerAction : ActionBase
    {
        private AddSteerParam mParam;
        private float mLeftTime;

        protected override void TakeParam(IVehicleActionParam p)
        {
            mParam = p as AddSteerParam;
        }

        public override void Start()
        {
            base.Start();
            // Without parameters the time is 0, so the first Update ends the action.
            mLeftTime = mParam != null ? mParam.mTime : 0f;
        }

        public override void Update(float deltaTime)
        {
            if (mParam == null || mLeftTime <= 0f)
            {
                Terminate();
                return;
            }
            VehicleSteerDir dir;
            float val;
            mVehicle.MotionCtrl.GetSteerInfo(out dir, out val);
            // Current steer is made signed (left negative), then the extra is added. Example: 0.3
            // left plus 0.5 gives 0.2 right. The result is capped at 1.
            float signed = (dir == VehicleSteerDir.Left ? -val : dir == VehicleSteerDir.Right ? val : 0f) + mParam.mAddSteerVal;
            mVehicle.MotionCtrl.Steer(signed < 0f ? VehicleSteerDir.Left : signed > 0f ? VehicleSteerDir.Right : VehicleSteerDir.None, Mathf.Min(1f, Mathf.Abs(signed)));
            mLeftTime -= deltaTime;
        }
    }

    #endregion
}
