using UnityEngine;

/// <summary>
/// Drives a car through a corner by animation: the corner root's animation moves a driver node,
/// and each frame the node's movement is handed to the car (position, turn and speed). When the
/// animation ends the car is told.
/// </summary>
public class RootMotion : MonoBehaviour
{
    /// <summary>
    /// The animated node whose movement is the car's; the first child when not set.
    /// </summary>
    public Transform Driver;

    [System.NonSerialized]
    public IMotionable Owner;

    public Vector3 DeltaPosition { get; private set; }
    public Vector3 DeltaEuler { get; private set; }
    public float Speed { get; private set; }

    Animation mAnim;
    bool mPlaying;
    Vector3 mLastLocalPos;
    Vector3 mLastLocalEuler;
    Quaternion mStartRotation = Quaternion.identity;

    void Awake()
    {
        mAnim = GetComponent<Animation>();
        if (Driver == null && transform.childCount > 0)
        {
            Driver = transform.GetChild(0);
        }
    }

    /// <summary>
    /// Takes part in the corner animation name with weight; without blend, the others stop.
    /// </summary>
    public void EnableAnim(string name, float weight = 1f, bool blend = false)
    {
        if (mAnim == null)
        {
            mAnim = GetComponent<Animation>();
        }
        if (mAnim == null)
        {
            return;
        }
        if (!blend)
        {
            foreach (AnimationState s in mAnim)
            {
                s.enabled = false;
                s.weight = 0f;
            }
        }
        AnimationState state = mAnim[name];
        if (state != null)
        {
            state.enabled = true;
            state.weight = weight;
            state.wrapMode = WrapMode.Once;
        }
    }

    /// <summary>
    /// Plays the enabled animations at speed from normalized time startPos.
    /// </summary>
    public void Play(float speed, float startPos)
    {
        if (mAnim != null)
        {
            foreach (AnimationState s in mAnim)
            {
                if (s.enabled)
                {
                    s.speed = speed;
                    s.normalizedTime = startPos;
                }
            }
            mAnim.Sample();
        }
        if (Driver != null)
        {
            mLastLocalPos = Driver.localPosition;
            mLastLocalEuler = Driver.localEulerAngles;
        }
        Component ownerComp = Owner as Component;
        mStartRotation = ownerComp != null ? ownerComp.transform.localRotation : Quaternion.identity;
        DeltaPosition = Vector3.zero;
        DeltaEuler = Vector3.zero;
        mPlaying = true;
    }

    void LateUpdate()
    {
        if (!mPlaying || Driver == null)
        {
            return;
        }
        Vector3 localPos = Driver.localPosition;
        Vector3 localEuler = Driver.localEulerAngles;
        DeltaPosition = mStartRotation * (localPos - mLastLocalPos);
        DeltaEuler = new Vector3(Mathf.DeltaAngle(mLastLocalEuler.x, localEuler.x),
                                 Mathf.DeltaAngle(mLastLocalEuler.y, localEuler.y),
                                 Mathf.DeltaAngle(mLastLocalEuler.z, localEuler.z));
        float dt = Time.deltaTime;
        if (dt > 0f)
        {
            Speed = DeltaPosition.magnitude / dt;
        }
        mLastLocalPos = localPos;
        mLastLocalEuler = localEuler;

        if (IsFinished())
        {
            mPlaying = false;
            if (Owner != null)
            {
                Owner.OnRootMotionEnd();
            }
        }
    }

    bool IsFinished()
    {
        if (mAnim == null)
        {
            return true;
        }
        foreach (AnimationState s in mAnim)
        {
            if (s.enabled && s.normalizedTime < 1f)
            {
                return false;
            }
        }
        return true;
    }
}
