using UnityEngine;

/// <summary>
/// The blend camera of ssGameWorld's smooth camera switches: for smoothTime seconds its camera
/// moves from where the source camera was to where the target camera is (following the target
/// as it moves), easing along controlCurve when given; then it hands the view to the target and
/// switches itself off. A switch back to the main camera shows the in-game view switch button
/// again at the end.
/// </summary>
public class SmoothCamera : MonoBehaviour
{
    private Camera blendCamera;
    private Camera targetCamera;
    private AnimationCurve controlCurve;
    private Vector3 fromPosition;
    private Quaternion fromRotation;
    private float fromFov;
    private float smoothTime;
    private float elapsed;
    private bool keepBlendCamera;
    private bool showChangeViewOnEnd;
    private bool blending;

    public bool IsBlending
    {
        get { return blending; }
    }

    public void SetSmoothCamera(Camera source, Camera target, bool keepBlendCamera, float smoothTime, AnimationCurve controlCurve, bool showChangeViewOnEnd = false)
    {
        blendCamera = GetComponent<Camera>();
        targetCamera = target;
        this.controlCurve = controlCurve;
        this.smoothTime = Mathf.Max(0f, smoothTime);
        this.keepBlendCamera = keepBlendCamera;
        this.showChangeViewOnEnd = showChangeViewOnEnd;
        elapsed = 0f;

        Transform from = source != null ? source.transform : transform;
        fromPosition = from.position;
        fromRotation = from.rotation;
        fromFov = source != null ? source.fieldOfView : (blendCamera != null ? blendCamera.fieldOfView : 60f);

        transform.position = fromPosition;
        transform.rotation = fromRotation;
        if (blendCamera != null)
        {
            blendCamera.fieldOfView = fromFov;
            blendCamera.enabled = true;
        }
        if (targetCamera != null)
        {
            targetCamera.enabled = false;
        }
        blending = true;
        if (this.smoothTime <= 0f)
        {
            Finish();
        }
    }

    private void LateUpdate()
    {
        if (!blending)
        {
            return;
        }
        if (targetCamera == null)
        {
            blending = false;
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed >= smoothTime)
        {
            Finish();
            return;
        }
        float t = elapsed / smoothTime;
        if (controlCurve != null && controlCurve.length > 0)
        {
            t = Mathf.Clamp01(controlCurve.Evaluate(t));
        }
        Transform to = targetCamera.transform;
        transform.position = Vector3.Lerp(fromPosition, to.position, t);
        transform.rotation = Quaternion.Slerp(fromRotation, to.rotation, t);
        if (blendCamera != null)
        {
            blendCamera.fieldOfView = Mathf.Lerp(fromFov, targetCamera.fieldOfView, t);
        }
    }

    private void Finish()
    {
        blending = false;
        if (targetCamera != null)
        {
            transform.position = targetCamera.transform.position;
            transform.rotation = targetCamera.transform.rotation;
            if (blendCamera != null)
            {
                blendCamera.fieldOfView = targetCamera.fieldOfView;
            }
            if (!keepBlendCamera)
            {
                targetCamera.enabled = true;
            }
        }
        if (blendCamera != null && !keepBlendCamera)
        {
            blendCamera.enabled = false;
        }
        if (showChangeViewOnEnd && MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.ShowChangeView();
        }
    }
}
