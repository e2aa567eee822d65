using UnityEngine;

/// <summary>
/// Click catcher of the tutorial overlay: a click that lands inside window (centre and size in the
/// overlay's units) is passed to Target as the message func; clicks elsewhere are swallowed.
/// </summary>
public class ButtonTrigger : MonoBehaviour
{
    public Rect window;
    public GameObject Target;
    public string func;

    void OnClick()
    {
        if (Target == null || string.IsNullOrEmpty(func))
        {
            return;
        }
        Camera cam = ssGame.UICamera;
        if (cam == null)
        {
            return;
        }
        Vector3 world = cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        Vector3 local = transform.parent != null ? transform.parent.InverseTransformPoint(world) : world;
        if (Mathf.Abs(local.x - window.x) <= window.width * 0.5f && Mathf.Abs(local.y - window.y) <= window.height * 0.5f)
        {
            Target.SendMessage(func, SendMessageOptions.DontRequireReceiver);
        }
    }
}
