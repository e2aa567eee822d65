using UnityEngine;

/// <summary>
/// Pooled start animation of the relay mode: its camera and how long the animation runs
/// (StartAnimTime) and after how long the race really starts (RealStartTime).
/// </summary>
public class StartAnimConfig : BaseBehaviour
{
    public Camera StartCamera;
    public float StartAnimTime = 3f;
    public float RealStartTime = 3f;
}
