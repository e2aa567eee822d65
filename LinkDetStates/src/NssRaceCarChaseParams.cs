using UnityEngine;

/// <summary>
/// Chase tuning of a drift car, set on its SideChecker object: the following distances that count
/// as good, great and perfect, and for a side chase at each grade the extra acceleration, how long
/// it lasts and the N2O it gives.
/// </summary>
public class NssRaceCarChaseParams : MonoBehaviour
{
    public float GoodLength;
    public float GreatLength;
    public float PerfectLength;

    public float SideGoodAccValue;
    public float SideGoodAccTime;
    public float SideGoodN2oValue;
    public float SideGreatAccValue;
    public float SideGreatAccTime;
    public float SideGreatN2oValue;
    public float SidePerfectAccValue;
    public float SidePerfectAccTime;
    public float SidePerfectN2oValue;
}
