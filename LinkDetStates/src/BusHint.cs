using UnityEngine;

/// <summary>
/// Camera hint telling the player a jump is possible; hidden in the track's no-jump zones.
/// </summary>
public class BusHint : MonoBehaviour
{
    public GameObject HintObject;
    public float ShowTime = 2f;

    [System.NonSerialized]
    public bool IsNoJump;

    float mHideTime;

    /// <summary>
    /// Shows the hint for ShowTime unless in a no-jump zone.
    /// </summary>
    public void ShowHint()
    {
        if (!IsNoJump)
        {
            mHideTime = Time.time + ShowTime;
        }
    }

    /// <summary>
    /// Drops a hint waiting to be shown.
    /// </summary>
    public void ClearData()
    {
        mHideTime = 0f;
        if (HintObject != null)
        {
            HintObject.SetActiveRecursively(false);
        }
    }

    void Update()
    {
        if (HintObject == null)
        {
            return;
        }
        bool show = !IsNoJump && Time.time < mHideTime;
        if (HintObject.active != show)
        {
            HintObject.SetActiveRecursively(show);
        }
    }
}
