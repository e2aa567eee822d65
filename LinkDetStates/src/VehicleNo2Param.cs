using UnityEngine;

/// <summary>
/// Nitro (N2O) tuning of a drift car: capacity and start value, how it fills (auto, drift) and
/// how much speed each nitro level gives and costs.
/// </summary>
public class VehicleNo2Param : MonoBehaviour
{
    public float MaxNo2;
    public float InitN2o;
    public float MinActiveValue;
    public float AutoCollectSpeed;
    public float DriftCoef;
    public float DriftCompensateNo2;
    public float No2AccValue;
    public float No2CostSpeed;
    public float SuperNo2AccValue;
    public float SuperCostSpeed;
    public float PerfectNo2AccValue;
    public float PerfectNo2CostSpeed;
    public float SuperNo2DeltaMinTime;
    public float SuperNo2DeltaMaxTime;
}
