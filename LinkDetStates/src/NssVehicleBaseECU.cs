using UnityEngine;

/// <summary>
/// Base of a drift car's electronic control unit: everything the game reads from a car (speeds,
/// directions, drift and suspension state) and the switches it sets, done by the car type.
/// </summary>
public abstract class NssVehicleBaseECU : IVehicleECU
{
    public abstract Transform GetPickedGround();
    public abstract float ReadVehicleOffsetSpeed();
    public abstract float GetFrontWheelZ();
    public abstract float GetHWheelAxis();
    public abstract float GetVWheelAxis();
    /// <summary>
    /// Speed in km/h, while ReadVehicleMPS gives it in metres per second. NssVehicleTools gets both
    /// from a velocity with a factor of 3.6, so 20 m/s is 72 km/h.
    /// </summary>
    public abstract float ReadVehicleKMPH();
    public abstract float ReadVehicleMPS();
    public abstract Vector3 ReadVehicleLinearVel();
    public abstract Vector3 ReadVehiclePosition();
    public abstract Vector3 ReadVehicleForwardDir();
    public abstract Quaternion GetVehicleRotation();
    public abstract float GetWheelRadius();
    public abstract float GetWheelTurnCoef();
    public abstract Vector3 GetSuspensionNormal();
    public abstract Vector3 ReadVehicleUpDir();
    public abstract float ReadVehicleExtraAccelerateVal();
    public abstract Vector3 ReadVehicleRightDir();
    public abstract float ReadVehicleThrottleVal();
    public abstract float ReadVehicleEngineAccelerateVal();
    public abstract float ReadVehicleTopMPS();
    public abstract float GetDriftStartSpeed();
    public abstract float GetDriftLeaveTime();
    /// <summary>
    /// These toggles take true to switch on and false to switch off.
    /// </summary>
    public abstract void ToggleSuspension(bool onoff);
    public abstract void ToggleSound(bool onoff);
    public abstract float ReadVehicleDriftAngle();
    public abstract VehicleDriftState GetVehicleDriftState();
    public abstract void ToggleVehicleShaking( bool onoff );
    public abstract float GetMaxDriftAngle();
    /// <summary>
    /// The implementation decides which wheel idx names and which indices are valid.
    /// </summary>
    public abstract Vector3 GetWheelLocalPos(int idx);
    public abstract bool IsBorderColliding();
    public abstract VehicleState GetVehicleState();
    public abstract VehicleSteerDir ReadVehicleSteeringDir();
    public abstract float ReadVehicleSteeringValue();
    public abstract NssRaceCarCollisionParams GetRaceCarCollisionParam();
    public abstract float GetAccTopSpeed();
    public abstract void AddRoundCount();
    public abstract int GetCurRoundCount();
    public abstract void SetRaceCarDestroyed(bool bActive, bool bTimeScale);
}
