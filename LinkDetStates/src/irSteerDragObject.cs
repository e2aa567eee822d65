using UnityEngine;

/// <summary>
/// The steering wheel of the item race: dragging turns it up to maxAngle either way, letting go
/// turns it back to the middle. GetValue is the turn from -1 (full left) to 1 (full right); a
/// mirrored wheel (left-handed layout) reads drags the other way round.
/// </summary>
public class irSteerDragObject : MonoBehaviour
{
    public Transform wheel;
    public float maxAngle = 90f;
    /// <summary>Degrees per pixel of drag.</summary>
    public float sensitivity = 0.5f;
    /// <summary>Degrees per second back to the middle after release.</summary>
    public float returnSpeed = 360f;

    private float angle;
    private bool pressed;
    private bool mirror;

    public void SetMirror(bool mirrored)
    {
        mirror = mirrored;
    }

    public float GetValue()
    {
        return maxAngle > 0f ? Mathf.Clamp(angle / maxAngle, -1f, 1f) : 0f;
    }

    private void OnPress(bool isPressed)
    {
        pressed = isPressed;
    }

    private void OnDrag(Vector2 delta)
    {
        if (!pressed)
        {
            return;
        }
        float step = delta.x * sensitivity;
        angle = Mathf.Clamp(angle + (mirror ? -step : step), -maxAngle, maxAngle);
        ApplyAngle();
    }

    private void Update()
    {
        if (!pressed && angle != 0f)
        {
            angle = Mathf.MoveTowards(angle, 0f, returnSpeed * Time.deltaTime);
            ApplyAngle();
        }
    }

    private void ApplyAngle()
    {
        Transform t = wheel != null ? wheel : transform;
        t.localEulerAngles = new Vector3(0f, 0f, -angle);
    }
}
