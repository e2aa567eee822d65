using UnityEngine;

/// <summary>
/// Parameters of the play-scene-animation action: the object whose Animation plays, the clip
/// name, and how long the object stays in its animated state before it is reset.
/// </summary>
public class NssScenceAnimationParams : NssActionParam
{
    public GameObject AnimationObject;
    public string AnimationName = string.Empty;
    public float AnimationTime;
}
