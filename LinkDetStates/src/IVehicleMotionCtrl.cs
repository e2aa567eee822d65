/// <summary>
/// Contract for driving a vehicle: throttle, power cutoff, reverse, steering, braking, drift
/// toggling, extra acceleration and top speed, ground picking, reset to a road position, freezing,
/// and collision callbacks and collision info.
/// </summary>
public interface IVehicleMotionCtrl
{
	void Accelerate(float throttleVal);
    void PowerCutoff();
	void Decelerate(float reverseVal);
	void Steer(VehicleSteerDir steerType, float steerVal);
	void Brake(float brakeVal);
	void ToggleDrift(IDriftActionParam p);

    void SetExtraAcceleration(float accVal);
    float GetExtraAcceleration();

    void SetExtraTopSpeed(float topSpeed);


    void SetExtraOffsetAcceleration(float accVal);
    float GetExtraOffsetAcceleration();

    void SetPickGroundOnOff(bool isPickGround, float lerpTime);
	bool ResetMotion(RoadPosition pos);
	void SetFreeze(bool isFreeze);

	/// <summary>
	/// Collision callbacks come in two forms: DriftVehicleCollideProc handlers added and removed
	/// here, and a single RaceCarCollideProc set through SetCollisionCallback.
	/// </summary>
	void AddCollisionCallback(DriftVehicleCollideProc cb);
	void DelCollisionCallback(DriftVehicleCollideProc cb);

    void ProcessCollision(UnityEngine.GameObject sourceObject, UnityEngine.RaycastHit hitInfo);

    UnityEngine.Vector3 GetTrackCurvePoint();

	/// <summary>
	/// Returns the steering direction and amount through two out parameters rather than as a return
	/// value.
	/// </summary>
	void GetSteerInfo(out VehicleSteerDir outSteerDir, out float outSteerVal);

	void SetCollisionCallback(RaceCarCollideProc cb);
    UnityEngine.Collision GetCollisionInfo();
	void SetCollisionInfo(UnityEngine.Collision collisionInfo);
}
