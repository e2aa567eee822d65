using UnityEngine;

/// <summary>
/// Tuning of one drift race car, set on its prefab; the level fields are scaled from the
/// server's car data at spawn (NssRaceCarParamsWrap).
/// </summary>
public class NssRaceCarParams : MonoBehaviour
{
    public AnimationCurve EnginePowerCurve;
    public AnimationCurve OffsetAcceleration;
    public AnimationCurve OffCenterAccRatio;
    public AnimationCurve DriftOffsetAcceleration;
    public AnimationCurve DriftOffsetSpeed;
    public AnimationCurve BendDriftOffsetSpeed;
    public AnimationCurve DriftSteerOffsetSpeed;
    public AnimationCurve BendDriftProgressCoef;
    public AnimationCurve DriftTurnMaxAngle;
    public GameObject SuspensionPressCurveObj;
    /// <summary>
    /// The picker and the suspension read the wheel local positions once, when they are
    /// constructed. Both use the order FL, FR, BL, BR as indices 0 to 3.
    /// </summary>
    public Transform FLWheel;
    public Transform FRWheel;
    public Transform BLWheel;
    public Transform BRWheel;
    public LayerMask PickLayers;
    public int GearCount;
    public float EnginePowerLevel;
    public float ForwardTopSpeed;
    public float ForwardTopSpeedLevel;
    public float AccAditionTopSpeed;
    public float SmallBoostAditionTopSpeed;
    public float BrakePowerValue;
    public float OffsetAccelerationLevel;
    public float OffsetMaxSpeedLevel;
    public float OffsetMaxSpeedCoef;
    public float OffsetDampTimeForward;
    public float OffsetDampTimeTurn;
    public float OffCenterAccCoef;
    /// <summary>
    /// Rolled distance is divided by this value for wheel spin, and picked contact points are
    /// lifted by it, so it must not be zero.
    /// </summary>
    public float WheelRadius;
    public float WheelFriction;
    public float WheelSideGrip;
    public float WheelSideGripLevel;
    public float CollisionCoef;
    public float CollideRotateTime;
    public float DriftCollideRotateTime;
    public float BorderCollideDeceleartion;
    public float BorderCollideSpeedLimitCoef;
    public float DriftStartSpeed;
    public float DriftMaxSpeedCoef;
    public float DriftSpeedDumpThreshold;
    public float DriftOffsetAccelerationLevel;
    public float DriftBrakeTime;
    public float DriftBrakeDeceleration;
    public float DriftLeaveTime;
    public float DriftLeaveAngle;
    public float DriftTurnDuration;
    public float DriftOppTurnDuration;
    public float DriftOppSteerDuration;
    /// <summary>
    /// A negative value is clamped to 0, and each spring spans twice this value. An unpicked wheel
    /// hangs (SuspensionLength - SuspensionOffset) below its rest point.
    /// </summary>
    public float SuspensionLength;
    public float SuspensionOffset;
    /// <summary>
    /// This is the limit, in both directions, of the steering press. It is separate from
    /// SuspensionLength.
    /// </summary>
    public float SuspSpringLength;
    public float SuspSpringFreq;
    public float SuspSpringDamp;
    /// <summary>
    /// This is the ramp time of the steering press curve. Zero or a negative value falls back to 1
    /// second.
    /// </summary>
    public float SuspPressTime;
    public float SuspPressSpeed;
}
