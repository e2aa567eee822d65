using System;
using UnityEngine;

/// <summary>
/// Plays the transform animations of one model of a transforming car (robot model "RC_R", car
/// model "RC_C" or the shadow). Each TransformAnimType is mapped to a clip of the model's
/// Animation; when a non-looping clip started through PlayAnim/CrossfadeAnim reaches its end, the
/// owning ssTransformVehicle is told through OnAnimationEnd(type, isRobot). Animation events of the
/// clips (OnAnimEvent with a TransformAnimEvent number) are passed on to the owner.
/// </summary>
public class TransformAnimMode : MonoBehaviour
{
    [Serializable]
    public class AnimEntry
    {
        public TransformAnimType type = TransformAnimType.TR_NONE;
        public string clipName = string.Empty;
    }

    /// <summary>
    /// This is the robot model; its animation ends drive the vehicle back to running.
    /// </summary>
    public bool isRobot = false;

    /// <summary>
    /// Clip of each animation type; TransAnimGroup.InitAnim may replace it.
    /// </summary>
    public AnimEntry[] anims = new AnimEntry[0];

    /// <summary>
    /// Blend time used by CrossfadeAnim(type).
    /// </summary>
    public float crossfadeTime = 0.2f;

    private Animation m_Animation;
    private ssTransformVehicle m_Owner;

    // The animation whose end is still to be reported. PlayAnim clears it and starts a new one.
    private TransformAnimType m_PlayingType = TransformAnimType.TR_NONE;
    private string m_PlayingClip = string.Empty;

    public Animation Anim
    {
        get
        {
            if (m_Animation == null)
            {
                m_Animation = GetComponent<Animation>();
                if (m_Animation == null)
                {
                    m_Animation = GetComponentInChildren<Animation>();
                }
            }
            return m_Animation;
        }
    }

    public TransformAnimType PlayingType
    {
        get { return m_PlayingType; }
    }

    void Awake()
    {
        FindOwner();
    }

    private void FindOwner()
    {
        m_Owner = null;
        Transform t = transform;
        while (t != null && m_Owner == null)
        {
            m_Owner = t.GetComponent<ssTransformVehicle>();
            t = t.parent;
        }
    }

    public void SetAnims(bool robot, AnimEntry[] entries)
    {
        isRobot = robot;
        if (entries != null && entries.Length > 0)
        {
            anims = entries;
        }
    }

    public string GetClipName(TransformAnimType type)
    {
        if (anims != null)
        {
            for (int i = 0; i < anims.Length; i++)
            {
                if (anims[i] != null && anims[i].type == type)
                {
                    return anims[i].clipName;
                }
            }
        }
        return string.Empty;
    }

    private AnimationState GetState(string clipName)
    {
        Animation anim = Anim;
        if (anim == null || string.IsNullOrEmpty(clipName) || anim.GetClip(clipName) == null)
        {
            return null;
        }
        return anim[clipName];
    }

    public void PlayAnim(TransformAnimType type)
    {
        string clipName = GetClipName(type);
        if (GetState(clipName) == null)
        {
            ClearPlaying();
            return;
        }
        Anim.Stop();
        Anim.Play(clipName);
        SetPlaying(type, clipName);
    }

    public void CrossfadeAnim(TransformAnimType type)
    {
        string clipName = GetClipName(type);
        if (GetState(clipName) == null)
        {
            ClearPlaying();
            return;
        }
        Anim.CrossFade(clipName, crossfadeTime);
        SetPlaying(type, clipName);
    }

    /// <summary>
    /// Cross-fades to a clip by name (skill animations); its end is not reported.
    /// </summary>
    public void CrossfadeAnim(string clipName, float blendTime)
    {
        if (GetState(clipName) == null)
        {
            return;
        }
        Anim.CrossFade(clipName, blendTime);
        SetPlaying(TransformAnimType.TR_SKILL, clipName);
    }

    public void PlayAnimName(string clipName)
    {
        if (GetState(clipName) == null)
        {
            return;
        }
        Anim.Stop();
        Anim.Play(clipName);
        SetPlaying(TransformAnimType.TR_SKILL, clipName);
    }

    /// <summary>
    /// Puts the clip of the type on its last frame at once, without reporting its end.
    /// </summary>
    public void MoveToAnimEnd(TransformAnimType type)
    {
        string clipName = GetClipName(type);
        AnimationState state = GetState(clipName);
        if (state == null)
        {
            return;
        }
        if (!Anim.IsPlaying(clipName))
        {
            Anim.Play(clipName);
        }
        state.normalizedTime = 1f;
        Anim.Sample();
        ClearPlaying();
    }

    private void SetPlaying(TransformAnimType type, string clipName)
    {
        m_PlayingType = type;
        m_PlayingClip = clipName;
    }

    private void ClearPlaying()
    {
        m_PlayingType = TransformAnimType.TR_NONE;
        m_PlayingClip = string.Empty;
    }

    void Update()
    {
        if (m_PlayingType == TransformAnimType.TR_NONE || string.IsNullOrEmpty(m_PlayingClip))
        {
            return;
        }
        AnimationState state = GetState(m_PlayingClip);
        if (state == null)
        {
            ClearPlaying();
            return;
        }
        bool looping = state.wrapMode == WrapMode.Loop || state.wrapMode == WrapMode.PingPong;
        if (looping)
        {
            return;
        }
        if (!Anim.IsPlaying(m_PlayingClip) || state.normalizedTime >= 1f)
        {
            TransformAnimType endType = m_PlayingType;
            ClearPlaying();
            if (endType != TransformAnimType.TR_SKILL)
            {
                NotifyAnimationEnd(endType);
            }
        }
    }

    private void NotifyAnimationEnd(TransformAnimType type)
    {
        if (m_Owner == null)
        {
            FindOwner();
        }
        if (m_Owner != null)
        {
            m_Owner.OnAnimationEnd(type, isRobot);
        }
    }

    /// <summary>
    /// Animation event of a clip; the number is a TransformAnimEvent.
    /// </summary>
    public void OnAnimEvent(int eventID)
    {
        if (m_Owner == null)
        {
            FindOwner();
        }
        if (m_Owner != null)
        {
            m_Owner.SendMessage("OnAnimEvent", (TransformAnimEvent)eventID, SendMessageOptions.DontRequireReceiver);
        }
    }
}
