using UnityEngine;

/// <summary>
/// Name tag over a racer of the item race: follows the target on screen, hidden while the target
/// is behind the camera or too far.
/// </summary>
public class PlayerNPCLabelIR : MonoBehaviour
{
    public UIAnchor anchor;
    public UILabel nameLabel;
    /// <summary>
    /// Camera depth beyond which the tag is hidden.
    /// </summary>
    public float MaxDepth = 120f;

    Transform mTarget;
    bool mShown = true;

    public void SetTarget(string name, Transform target)
    {
        mTarget = target;
        if (nameLabel != null)
        {
            nameLabel.text = name;
        }
        if (anchor != null && ssGameWorld.Instance != null)
        {
            anchor.uiCamera = ssGameWorld.Instance.uiCamera;
        }
    }

    void Update()
    {
        if (mTarget == null || ssGameWorld.Instance == null || ssGameWorld.Instance.CurCamera == null)
        {
            Show(false);
            return;
        }
        Vector3 screenPosition = ssGameWorld.Instance.CurCamera.WorldToScreenPoint(mTarget.position);
        bool visible = screenPosition.z > 0f && screenPosition.z < MaxDepth;
        Show(visible);
        if (visible && anchor != null)
        {
            anchor.relativeOffset = new Vector2(screenPosition.x / Screen.width, Mathf.Clamp01((screenPosition.y + 5f) / Screen.height));
        }
    }

    void Show(bool show)
    {
        if (mShown != show && nameLabel != null)
        {
            nameLabel.enabled = show;
        }
        mShown = show;
    }
}
