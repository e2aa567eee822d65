/// <summary>
/// Parameters of a drift action: what the driver pressed, the drift assist settings and the bend
/// the drift is in.
/// </summary>
public class DriftActionParam : IDriftActionParam
{
    public bool mHandbrake;
    public VehicleSteerDir mDriftDir;
    public VehicleSteerDir mSteerDir;
    public VehicleSteerDir mDriftPressingDir;
    public VehicleSteerDir mPreDriftDir;
    public float mDriftMaxSpeedScale = 1f;
    public bool mAssistDrift;
    public float mAssistDriftDistInner;
    public float mAssistDriftSpeed;
    public float mAssistDriftSpeedLerpTime;
    public float mAssistDriftCurveDistOffset;
    public VehicleDriftEndCallback mEndCallback;
    /// <summary>
    /// Step of the drift; 0 until the drift has picked its curve.
    /// </summary>
    public int mDriftStep;
    public TrackBendDir mBendDir = TrackBendDir.None;
    public float mBendRatio;
    public float mBendProgress;

    public int ActionID
    {
        // A fixed id, the same for every instance.
        get { return (int)VehicleActionID.ActionDrift; }
    }

    /// <summary>
    /// These properties are write-only; the values are read through the public fields.
    /// </summary>
    public bool Handbrake { set { mHandbrake = value; } }
    public VehicleSteerDir DriftDir { set { mDriftDir = value; } }
    public VehicleSteerDir SteerDir { set { mSteerDir = value; } }
    public VehicleSteerDir DriftPressingDir { set { mDriftPressingDir = value; } }
    public float DriftMaxSpeedScale { set { mDriftMaxSpeedScale = value; } }
    public bool AssistDrift { set { mAssistDrift = value; } }
    public float AssistDriftDistInner { set { mAssistDriftDistInner = value; } }
    public float AssistDriftSpeed { set { mAssistDriftSpeed = value; } }
    public float AssistDriftSpeedLerpTime { set { mAssistDriftSpeedLerpTime = value; } }
    public float AssistDriftCurveDistOffset { set { mAssistDriftCurveDistOffset = value; } }
    public VehicleDriftEndCallback EndCallback { set { mEndCallback = value; } }
    public VehicleSteerDir PreDriftDir { set { mPreDriftDir = value; } }

    public T Clone<T>() where T : IVehicleActionParam
    {
        // MemberwiseClone is shallow, so the clone shares the same mEndCallback delegate. The cast
        // goes through object so the generic T can be returned. A T this class cannot be cast to
        // throws InvalidCastException.
        return (T)(object)MemberwiseClone();
    }

    /// <summary>
    /// Returns every field to its initial value, so a reused param matches a new one.
    /// mDriftMaxSpeedScale goes back to 1, not 0.
    /// </summary>
    public void Reset()
    {
        mHandbrake = false;
        mDriftDir = VehicleSteerDir.None;
        mSteerDir = VehicleSteerDir.None;
        mDriftPressingDir = VehicleSteerDir.None;
        mPreDriftDir = VehicleSteerDir.None;
        mDriftMaxSpeedScale = 1f;
        mAssistDrift = false;
        mAssistDriftDistInner = 0f;
        mAssistDriftSpeed = 0f;
        mAssistDriftSpeedLerpTime = 0f;
        mAssistDriftCurveDistOffset = 0f;
        mEndCallback = null;
        mDriftStep = 0;
        mBendDir = TrackBendDir.None;
        mBendRatio = 0f;
        mBendProgress = 0f;
    }
}
