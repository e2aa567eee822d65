/// <summary>
/// Drift control of one drift car: runs the car's drift action while drifting is on. The first
/// frame of a drift runs as step 0 (the drift picks its turn and curve), later frames as step 1.
/// The bend at the car's track distance plus the assist distance offset gives the bend direction;
/// a drift with no side of its own (the AI's) turns into that bend.
/// </summary>
public class CarDriftCtrl : ICarDriftCtrl
{
    private readonly IVehicle mVehicle;
    private readonly DriftActionParam mParam = new DriftActionParam();
    private readonly CarTrackBendFinder mBendFinder = new CarTrackBendFinder();
    private bool mDrifting;

    public CarDriftCtrl(IVehicle vehicle)
    {
        mVehicle = vehicle;
    }

    public bool IsDrifting
    {
        get { return mDrifting; }
    }

    public void DriftEnable(bool enable)
    {
        Drift(enable, VehicleSteerDir.None, VehicleSteerDir.None);
    }

    /// <summary>
    /// Starts, continues or ends the drift; pressDir is the side the driver drifts to (None: into
    /// the bend), steerDir the steering held while drifting.
    /// </summary>
    public void Drift(bool enable, VehicleSteerDir pressDir, VehicleSteerDir steerDir)
    {
        IVehicleActionMgr actions = mVehicle != null ? mVehicle.ActionMgr : null;
        if (actions == null)
        {
            return;
        }
        if (!enable)
        {
            if (mDrifting && actions.IsActionRunning(mParam))
            {
                actions.TerminateAction(mParam);
            }
            mDrifting = false;
            return;
        }
        IRoadMap map = GamePub.GetInstance().GetModule<IRoadMap>();
        ITrackBend bend = (map != null && mBendFinder.FindTrackBend(mVehicle, map, mParam.mAssistDriftCurveDistOffset)) ? mBendFinder.CurTrackBend : null;
        mParam.mBendDir = bend != null ? bend.BendDir : TrackBendDir.None;
        if (pressDir == VehicleSteerDir.None)
        {
            pressDir = mParam.mBendDir == TrackBendDir.Left ? VehicleSteerDir.SteerLeft
                : mParam.mBendDir == TrackBendDir.Right ? VehicleSteerDir.SteerRight : VehicleSteerDir.None;
        }
        bool starting = !mDrifting || !actions.IsActionRunning(mParam);
        mParam.mDriftStep = starting ? 0 : 1;
        mParam.mHandbrake = true;
        mParam.mDriftDir = pressDir;
        mParam.mDriftPressingDir = pressDir;
        mParam.mSteerDir = steerDir;
        mDrifting = true;
        if (starting)
        {
            actions.DoAction(mParam);
        }
        else
        {
            actions.FlushActionParams(mParam);
        }
    }

    public void SetDriftAssistParam(float innerDist, float speed, float speedLerpTime, float distOffset)
    {
        mParam.mAssistDrift = true;
        mParam.mAssistDriftDistInner = innerDist;
        mParam.mAssistDriftSpeed = speed;
        mParam.mAssistDriftSpeedLerpTime = speedLerpTime;
        mParam.mAssistDriftCurveDistOffset = distOffset;
    }

    public void SetDriftAssistParam(float innerDist, float speed, float speedLerpTime, float distOffset, float maxSpeedScale)
    {
        SetDriftAssistParam(innerDist, speed, speedLerpTime, distOffset);
        mParam.mDriftMaxSpeedScale = maxSpeedScale;
    }
}
