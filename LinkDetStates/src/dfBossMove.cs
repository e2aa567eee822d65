using UnityEngine;

/// <summary>
/// One way a boss moves (EBOSSMOVETYPE): SetMoveInfo starts a move of durationTime seconds with
/// a starting velocity and an acceleration, kept between min and max on the move's axis. Velocities
/// are relative to the player (the boss adds the player's forward speed). A move can be replaced
/// once its time is up. EnableAnimation names the clips the boss plays while moving (left/right or
/// forward/back by the sign of the velocity).
/// </summary>
public abstract class dfBossMove
{
    protected dfEnemyBoss boss;
    protected float min;
    protected float max;
    protected float duration;
    protected float elapsed;
    protected Vector3 velocity;
    protected Vector3 acceleration;

    private Animation anmNode;
    private string[] anmNames;
    private float anmTime;
    private string playingAnm;

    public virtual void Init(dfEnemyBoss owner)
    {
        boss = owner;
        min = max = 0f;
        duration = elapsed = 0f;
        velocity = acceleration = Vector3.zero;
        anmNode = null;
        anmNames = null;
        playingAnm = null;
    }

    public virtual void SetMoveInfo(float min, float max, float durationTime, Vector3 vecl, Vector3 acc)
    {
        this.min = Mathf.Min(min, max);
        this.max = Mathf.Max(min, max);
        duration = durationTime;
        elapsed = 0f;
        velocity = vecl;
        acceleration = acc;
    }

    public virtual bool CanChange()
    {
        return elapsed >= duration;
    }

    public Vector3 GetMoveVecl()
    {
        return velocity;
    }

    public void EnableAnimation(Animation node, string[] names, float time)
    {
        anmNode = node;
        anmNames = names;
        anmTime = time;
        playingAnm = null;
    }

    /// <summary>
    /// One frame of the move from the boss's local position.
    /// </summary>
    public void Update(Vector3 localPos)
    {
        float dt = Time.deltaTime;
        elapsed += dt;
        velocity += acceleration * dt;
        Move(localPos, dt);
        UpdateAnimation();
    }

    /// <summary>Keeps the velocity within the move's bounds for this frame.</summary>
    protected abstract void Move(Vector3 localPos, float deltaTime);

    /// <summary>The velocity component the clips follow (0: none).</summary>
    protected virtual float AnimationAxisVelocity
    {
        get { return 0f; }
    }

    private void UpdateAnimation()
    {
        if (anmNode == null || anmNames == null || anmNames.Length == 0)
        {
            return;
        }
        float v = AnimationAxisVelocity;
        string wanted = anmNames[0];
        if (v > 0.01f && anmNames.Length > 1)
        {
            wanted = anmNames[1];
        }
        else if (v < -0.01f && anmNames.Length > 2)
        {
            wanted = anmNames[2];
        }
        if (wanted != playingAnm && !string.IsNullOrEmpty(wanted))
        {
            anmNode.CrossFade(wanted, Mathf.Max(0f, anmTime));
            playingAnm = wanted;
        }
    }

    /// <summary>Turns a velocity component back when the position has gone past min or max.</summary>
    protected static float Bounce(float pos, float vel, float lo, float hi)
    {
        if (pos <= lo && vel < 0f)
        {
            return -vel;
        }
        if (pos >= hi && vel > 0f)
        {
            return -vel;
        }
        return vel;
    }
}
