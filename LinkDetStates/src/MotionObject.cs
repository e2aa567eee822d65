using UnityEngine;

/// <summary>
/// Base of track objects that move by themselves (boom targets): they run along the road at
/// Velocity in their compass space and, at a corner, hand their motion to a corner root-motion
/// animation (EMotionControlMode.MCM_Drift) until OnRootMotionEnd.
/// </summary>
public class MotionObject : MonoBehaviour, IMotionable
{
    /// <summary>
    /// Forward speed the object runs at.
    /// </summary>
    [SerializeField]
    private float m_MaxSpeed = 20.0f;

    [HideInInspector]
    public Vector3 Velocity = Vector3.zero;

    public EMotionControlMode ControlMode = EMotionControlMode.MCM_Normal;

    protected GameObject RootMotionObject = null;
    protected RootMotion rootMotion = null;
    protected CornerCfg DriftCfg = null;

    private Transform m_SelfTransform = null;

    public Transform SelfTransform
    {
        get
        {
            if (m_SelfTransform == null)
            {
                m_SelfTransform = transform;
            }
            return m_SelfTransform;
        }
    }

    public float MaxSpeed
    {
        get { return m_MaxSpeed; }
        set { m_MaxSpeed = value; }
    }

    /// <summary>
    /// Position in the parent's space.
    /// </summary>
    public virtual Vector3 Position
    {
        get { return SelfTransform.localPosition; }
        set { SelfTransform.localPosition = value; }
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        if (Time.deltaTime == 0f)
        {
            return;
        }
        SelfTransform.localPosition += CalcMoveDelta();
    }

    /// <summary>
    /// Movement of this frame: Velocity over the frame, or, in a corner, the turn and movement of
    /// the corner animation (the turn is applied here).
    /// </summary>
    protected Vector3 CalcMoveDelta()
    {
        if (ControlMode == EMotionControlMode.MCM_Drift && rootMotion != null)
        {
            SelfTransform.localEulerAngles += rootMotion.DeltaEuler;
            Velocity.z = rootMotion.Speed;
            Vector3 delta = rootMotion.DeltaPosition;
            delta.y = Velocity.y * Time.deltaTime;
            return delta;
        }
        return Velocity * Time.deltaTime;
    }

    /// <summary>
    /// Takes a corner root from the track's pool and makes it drive this object; CornerCfg.Recycle
    /// gives it back when the corner ends.
    /// </summary>
    protected void CreateCornerRoot()
    {
        RootMotionObject = ssTrackManager.Instance.CornerConfig.AllocCornerRoot();
        RootMotionObject.transform.parent = SelfTransform;
        RootMotionObject.transform.localPosition = ssUtil.ZeroVect;
        RootMotionObject.transform.localEulerAngles = ssUtil.ZeroVect;
        rootMotion = RootMotionObject.GetComponent<RootMotion>();
        DriftCfg = RootMotionObject.GetComponent<CornerCfg>();
        rootMotion.Owner = this;
    }

    public virtual void OnRootMotionEnd()
    {
        if (RootMotionObject)
        {
            CornerCfg cfg = RootMotionObject.GetComponent<CornerCfg>();
            if (cfg)
            {
                cfg.Recycle();
            }
            RootMotionObject = null;
            rootMotion = null;
        }
        ControlMode = EMotionControlMode.MCM_Normal;
    }
}
