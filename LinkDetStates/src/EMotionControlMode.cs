/// <summary>
/// How a moving object is driven: by its own motion, or by a corner root-motion animation.
/// </summary>
public enum EMotionControlMode
{
    MCM_Normal,
    MCM_Drift,
}
