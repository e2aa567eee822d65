/// <summary>
/// Read-side contract for a vehicle's state: velocity, position and orientation vectors, speed in
/// km/h and m/s, drift angle, steering, throttle and acceleration values, wheel geometry and
/// collision parameters. It also offers on/off toggles for suspension, sound and shaking, a round
/// counter, a destroyed flag and the ground the vehicle has picked.
/// </summary>
public interface IVehicleECU
{
    UnityEngine.Vector3 ReadVehicleLinearVel();
    UnityEngine.Vector3 ReadVehiclePosition();
    UnityEngine.Vector3 ReadVehicleForwardDir();
    UnityEngine.Vector3 ReadVehicleUpDir();
    UnityEngine.Vector3 ReadVehicleRightDir();
    float ReadVehicleKMPH();
    float ReadVehicleDriftAngle();
    float ReadVehicleMPS();
    float ReadVehicleTopMPS();
    VehicleSteerDir ReadVehicleSteeringDir();
    float ReadVehicleSteeringValue();
    float ReadVehicleThrottleVal();
    float ReadVehicleExtraAccelerateVal();
	float ReadVehicleEngineAccelerateVal();
    /// <summary>
    /// The overall state and the drift state are separate enums, so a vehicle reports a
    /// VehicleState and a VehicleDriftState independently of each other.
    /// </summary>
    VehicleState GetVehicleState();
    VehicleDriftState GetVehicleDriftState();
	float GetFrontWheelZ();
    float GetHWheelAxis();
    float GetVWheelAxis();
    float GetMaxDriftAngle();
	UnityEngine.Vector3 GetSuspensionNormal();
	UnityEngine.Vector3 GetWheelLocalPos(int idx);
	float GetWheelRadius();
	float GetWheelTurnCoef();
	float ReadVehicleOffsetSpeed();
    NssRaceCarCollisionParams GetRaceCarCollisionParam();
    float GetAccTopSpeed();
    float GetDriftStartSpeed();
    float GetDriftLeaveTime();
	bool IsBorderColliding();

    void ToggleSuspension(bool onoff);
    void ToggleSound(bool onoff);
    void ToggleVehicleShaking(bool onoff);

    void AddRoundCount();
    int GetCurRoundCount();
    /// <summary>
    /// Takes two separate flags, one for the destroyed state and one for time scale.
    /// </summary>
    void SetRaceCarDestroyed(bool bActive, bool bTimeScale);
    UnityEngine.Transform GetPickedGround();
}
