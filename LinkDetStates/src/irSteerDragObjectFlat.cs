using UnityEngine;

/// <summary>
/// The flat steering bar of the item race: the knob slides sideways with the drag up to maxOffset
/// either way and springs back to the middle on release. GetValue is the knob's place from -1
/// (left end) to 1 (right end).
/// </summary>
public class irSteerDragObjectFlat : MonoBehaviour
{
    public Transform knob;
    public float maxOffset = 100f;
    /// <summary>Units per second back to the middle after release.</summary>
    public float returnSpeed = 600f;

    private float offset;
    private bool pressed;
    private float restX;
    private bool restKnown;

    public float GetValue()
    {
        return maxOffset > 0f ? Mathf.Clamp(offset / maxOffset, -1f, 1f) : 0f;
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
        offset = Mathf.Clamp(offset + delta.x, -maxOffset, maxOffset);
        ApplyOffset();
    }

    private void Update()
    {
        if (!pressed && offset != 0f)
        {
            offset = Mathf.MoveTowards(offset, 0f, returnSpeed * Time.deltaTime);
            ApplyOffset();
        }
    }

    private void ApplyOffset()
    {
        Transform t = knob != null ? knob : transform;
        if (!restKnown)
        {
            restX = t.localPosition.x;
            restKnown = true;
        }
        Vector3 pos = t.localPosition;
        pos.x = restX + offset;
        t.localPosition = pos;
    }
}
