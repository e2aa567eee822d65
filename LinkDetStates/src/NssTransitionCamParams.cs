using UnityEngine;

/// <summary>
/// Put on a camera of the drift race: how the camera manager switches to it (at once or blended
/// over mTransitionTime) and, for the start shot, how long it is shown.
/// </summary>
public class NssTransitionCamParams : MonoBehaviour
{
    public enum CameraTransitionType
    {
        ForceTransition,
        LinearInterpolation,
    }

    public CameraTransitionType mCameraTransitionType = CameraTransitionType.ForceTransition;
    public float mTransitionTime;
    public float mStartCameraTime;
    /// <summary>
    /// The camera object switched to.
    /// </summary>
    public GameObject mDestCamera;
}
