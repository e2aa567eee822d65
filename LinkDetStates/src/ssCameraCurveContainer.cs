using UnityEngine;

/// <summary>
/// Put on a camera: the curve the blend back to the main camera follows.
/// </summary>
public class ssCameraCurveContainer : MonoBehaviour
{
    public AnimationCurve lerpCurve;
}
