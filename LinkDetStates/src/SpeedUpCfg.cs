using UnityEngine;

/// <summary>
/// A tuning curve held on its own object (camera follow speeds, suspension press).
/// </summary>
public class SpeedUpCfg : MonoBehaviour
{
    public AnimationCurve speedUpCurves;
}
