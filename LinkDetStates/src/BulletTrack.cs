/*
 * Steers a projectile toward a target and draws a trail behind it. Each Update first records the
 * spawn position, once per enable. When tracking is on, UpdateSeek and SeekTarget pick a target,
 * and UpdateTrack turns toward it; UpdateTrack may also drop the lock or detonate through the
 * BulletBase's DamageBase. The trail is a ring buffer of sampled positions: it is shifted by the
 * owner's speed, sampled every RecordPeriod and copied into a child LineRenderer, which is found
 * only when Init is called. OnEnable resets the target, trail and spawn state so a pooled instance
 * starts each flight without them.
 */
using System;
using UnityEngine;

public class BulletTrack : MonoBehaviour
{
	/// <summary>
	/// Capacity of the trail ring buffer; TrailPoses is sized to this value in Start.
	/// </summary>
	public int VertexCount = 10;

	public float RecordPeriod = 0.333f;

	public bool EnableTrack = true;

	public float AimSpeed = 5f;

    /// <summary>
    /// In an item race this curve replaces AimSpeed on every tracking frame. It is sampled at the
    /// target distance divided by irMinAimSpeedDis.
    /// </summary>
    public AnimationCurve irAimSpeedCurve = new AnimationCurve();

    public float irMinAimSpeedDis = 300f;

	/// <summary>
	/// Half-range in degrees of the random yaw added to the aim rotation each frame.
	/// </summary>
	public float Noise = 60f;

	/// <summary>
	/// Minimum dot product between the forward direction after turning and the direction to the aim
	/// point; below it the lock is dropped. The Boss variant applies when the target has a
	/// dfEnemyBoss.
	/// </summary>
	public float TargetLockDirection = 0.2f;

    public float TargetLockDirectionBoss = 0.2f;

	public bool ExplodeWhenUnlock = true;

	public float DistanceLock = 200f;

	/// <summary>
	/// Minimum seconds between two SeekTarget calls.
	/// </summary>
	public float TimeToLock = 0.3f;

	/// <summary>
	/// Minimum dot product between forward and the direction to a candidate for SeekTarget to
	/// accept it; the Boss variant is used for dfEnemyBoss candidates.
	/// </summary>
	public float AimDirection = 0.2f;

    public float AimDirectionBoss = 0.2f;

    public bool OnlySeekOneTime;

    /// <summary>
    /// Largest allowed x distance between a candidate and BornPos.
    /// </summary>
    public float SideRangle = 100f;

    private float CurLifeTime;

	[HideInInspector]
	public GameObject Target;

    [HideInInspector]
    public ssVehicle TargetVehicle;

    /// <summary>
    /// Ring buffer of trail samples. CurVertexIndex is the newest slot (-1 when empty),
    /// CurVertexCount is the number of valid samples, and older samples sit at lower indices with
    /// wrap-around.
    /// </summary>
    private Vector3[] TrailPoses = new Vector3[0];

    private int CurVertexIndex = -1;

    [HideInInspector]
	public Vector3 ForceLockPos = default(Vector3);

    private Vector3 BornPos = Vector3.zero;

    private LineRenderer line;

    private int CurVertexCount;

    private float NextRecordTime;

    private float timetolockcount;

    protected BulletBase bulletBase;

    protected dfEnemyBoss TargetBoss;

    [HideInInspector]
	public bool ForceLockPosSeted;

    private bool BornPosMarked = false;

    private bool Seeked = false;

    /// <summary>
    /// TrailPoses keeps its old contents, but they are ignored because the count is zero.
    /// </summary>
    private void ClearTrail()
	{
		CurVertexIndex = -1;
		CurVertexCount = 0;
		if ((bool)line)
		{
			line.SetVertexCount(0);
		}
	}

	private void OnEnable()
	{
		ClearTrail();
		CurLifeTime = 0f;
        ForceLockPosSeted = false;
		ForceLockPos = Vector3.zero;
        Target = null;
        TargetBoss = null;
        BornPos = Vector3.zero;
        BornPosMarked = false;
        Seeked = false;
    }

    private void Start()
	{
		Array.Resize(ref TrailPoses, VertexCount);
		bulletBase = GetComponent<BulletBase>();
	}

	/// <summary>
	/// The trail is drawn only after this call, since line is looked up nowhere else.
	/// </summary>
	public void Init()
	{
		line = GetComponentInChildren<LineRenderer>();
		ClearTrail();
	}

	/// <summary>
	/// Moves every recorded sample by the owner's velocity for this frame, so the trail travels
	/// with the owner. It walks back from the newest slot: with VertexCount 10, CurVertexIndex 2
	/// and five samples it visits slots 2, 1, 0, 9, 8.
	/// </summary>
	private void SynchronizeRecords()
	{
		int step = 0;
		int slot = CurVertexIndex;
		while (step < CurVertexCount)
		{
            TrailPoses[slot] += bulletBase.OwnerSpeed * Time.deltaTime;

            slot--;
			if (slot < 0)
			{
				slot = VertexCount - 1;
			}
			step++;
		}
	}

	private void UpdateRecords()
	{
		// Samples only once RecordPeriod has passed since the last sample. An empty buffer (before
		// Start, or with VertexCount 0) records nothing.
		if (!(Time.time < NextRecordTime))
		{
			if (TrailPoses.Length > 0)
			{
				// Advance and wrap, overwriting the oldest sample once the buffer is full; the
				// count stops at VertexCount.
				CurVertexIndex++;
				if (CurVertexIndex == VertexCount)
				{
					CurVertexIndex = 0;
				}
				TrailPoses[CurVertexIndex] = base.transform.position;
				if (CurVertexCount < VertexCount)
				{
					CurVertexCount++;
				}
				NextRecordTime = Time.time + RecordPeriod;
			}
		}
	}

	/// <summary>
	/// Line point 0 is the oldest sample and point CurVertexCount-1 the newest; one extra point
	/// holds the current position so the line reaches the projectile. With three samples ending at
	/// slot 5, slots 5, 4, 3 go to points 2, 1, 0 and the position goes to point 3.
	/// </summary>
	private void UpdateLine()
	{
		if ((bool)line)
		{
			line.SetVertexCount(CurVertexCount + 1);
			int step = 0;
			int slot = CurVertexIndex;
			while (step < CurVertexCount)
			{
				line.SetPosition(CurVertexCount - 1 - step, TrailPoses[slot]);
				slot--;
				if (slot < 0)
				{
					slot = VertexCount - 1;
				}
				step++;
			}
			line.SetPosition(CurVertexCount, base.transform.position);
		}
	}

	private void UpdateSeek()
	{
		if (ForceLockPosSeted)
		{
			return;
		}
        // In an item race the target's vehicle is flagged as locked on every frame, even when no
        // new seek happens; OnDisable clears the flag for non-NPC vehicles.
        if (irItemRaceManager.Instance && Target)
        {
            ssVehicle targetVehicle = Target.GetComponent<ssVehicle>();
            if (targetVehicle)
            { targetVehicle.irIsLockByMissle = true; }
        }
        // Seeked is set on the first call and by SetSpecificTarget, so with OnlySeekOneTime only
        // the first call can reach the timed search below.
        if (Seeked && OnlySeekOneTime)
        {
            return;
        }
        Seeked = true;
        // timetolockcount is not reset on enable; the search runs when more than TimeToLock
        // seconds have passed since the previous one.
        if (timetolockcount + TimeToLock < Time.time)
		{
			SeekTarget();
			timetolockcount = Time.time;
		}
	}

	/// <summary>
	/// True when b beats a. The candidate nearer in x to BornPos wins; when both x offsets are
	/// within 0.1, the nearer by distance wins. For x offsets 5 and 2 it returns true; for 3.00 and
	/// 3.05 it compares aDis and bDis.
	/// </summary>
	private bool BIsBetterTargetThanA(float aDis, Vector3 aPos,float bDis, Vector3 bPos)
	{
		float a = Mathf.Abs(BornPos.x - aPos.x);
		float b = Mathf.Abs(BornPos.x - bPos.x);
		if (Mathf.Abs(a - b) < 0.1)
		{
			return aDis > bDis;
		}
		return a > b;
	}

	private void UpdateTrack()
	{

        bool hasTarget = false;
        Vector3 toward = Vector3.zero;
        // A forced position is carried forward in z with the player's velocity so it keeps pace
        // with the player.
        if (ForceLockPosSeted)
		{
            Vector3 vel = ssPlayerVehicle.Instance.GetVelocity();
            ForceLockPos.z += vel.z * Time.deltaTime;
            toward = ForceLockPos;
            hasTarget = true;
		}
		else if ((bool)Target && Target.active)
		{
            // A ghost-mode target leaves the rotation unchanged this frame.
            if ((bool)TargetVehicle && TargetVehicle.GhostMode) { return;}
			toward = Target.transform.position;
            if ((bool)TargetBoss && (bool)TargetBoss.targetSpot)
            { toward = TargetBoss.targetSpot.position; }
			// The aim point is kept at least 0.33 high.
			toward.y = Mathf.Max(toward.y, 0.33f);
            hasTarget = true;
        }
		else
		{
			// Without a target, item-race bullets aim at a point 100 units ahead along world z;
			// elsewhere they keep their heading.
			Target = null;
            TargetBoss = null;
			if ((bool)irItemRaceManager.Instance)
			{
                toward = base.transform.position + new Vector3(0f, 0.33f, 100f);
                hasTarget = true;
            }
		}

        if (hasTarget)
        {
            Vector3 posdiff = toward - base.transform.position;
            float magnitude = posdiff.magnitude;
            posdiff /= magnitude;
            Quaternion aim = Quaternion.LookRotation(posdiff);
            // Random yaw within plus or minus Noise degrees, applied in the aim rotation's local
            // frame.
            Quaternion jitter = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0f - Noise, Noise), 0f));

            if ((bool)irItemRaceManager.Instance)
            {
                // A target 150 units away with irMinAimSpeedDis 300 samples the curve at 0.5.
                float disRatio = magnitude / irMinAimSpeedDis;
                AimSpeed = irAimSpeedCurve.Evaluate(disRatio);
            }
            // Turns only part of the way each frame; the fraction deltaTime times AimSpeed gives a
            // full snap once AimSpeed reaches 1/deltaTime.
            base.transform.rotation = Quaternion.Slerp(base.transform.rotation, aim * jitter, Time.deltaTime * AimSpeed);
            float facing = Vector3.Dot(posdiff, base.transform.forward);
            // Facing is measured after this frame's turn. Detonation on losing the lock needs more
            // than two seconds of flight.
            if ((TargetBoss == null && facing < TargetLockDirection) || (TargetBoss != null && facing < TargetLockDirectionBoss))
            {
                Target = null;
                TargetBoss = null;
                if ((bool)bulletBase.damageBase && ExplodeWhenUnlock && CurLifeTime > 2f)
                {
                    bulletBase.damageBase.Active(null, base.transform.position, base.transform.rotation);
                }
            }
        }
    }

	private void Update()
	{
		// BornPos is the position at the first Update after enabling; SideRangle and target
		// ranking measure from it.
		if (!BornPosMarked)
		{
            BornPosMarked = true;
			BornPos = base.transform.position;
		}
		if (EnableTrack)
		{
			UpdateSeek();
			UpdateTrack();
		}
		// The trail is shifted before sampling so the new sample is not moved this frame.
		SynchronizeRecords();
		UpdateRecords();
		UpdateLine();
		CurLifeTime += Time.deltaTime;
	}

    private void OnDisable()
    {
        if (irItemRaceManager.Instance && TargetVehicle && !TargetVehicle.IsNPC())
        { TargetVehicle.irIsLockByMissle = false; }
    }

    /// <summary>
    /// Also caches the target's boss and vehicle components and marks seeking as done.
    /// </summary>
    public virtual void SetSpecificTarget(GameObject target)
	{
        Target = target;
        if (target != null)
        {
            TargetBoss = target.GetComponent<dfEnemyBoss>();
            TargetVehicle = target.GetComponent<ssVehicle>();
        }
        else { 
            TargetBoss = null;
            TargetVehicle = null;}
        Seeked = true;
        if (irItemRaceManager.Instance && TargetVehicle && !TargetVehicle.IsNPC())
        { TargetVehicle.irIsLockByMissle = true; }
    }

	public virtual void SeekTarget()
	{
		Vector3 pos = base.transform.position;
		// Candidates come from a sphere of radius DistanceLock using the DamageBase's sweep mask.
		int hitCount = CollisionEngine.OverlapTestSphere(ref pos, DistanceLock, bulletBase.damageBase.MoveSweepGroupMask);
		int bestPriority = 0;
		// bestDistance starts huge so that the first valid candidate always replaces it.
		float bestDistance = int.MaxValue;
		CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
		for (int i = 0; i < hitCount; i++)
		{
			CollisionEngine.FHitObject fHitObject = queryResult[i];
			CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(fHitObject.Index);
			if (colliderOwner == null || !colliderOwner.CachedGO.active)
			{
				continue;
			}
            dfEnemyBoss vBoss = colliderOwner.GetComponent<dfEnemyBoss>();
            bool bIsBoss = vBoss != null;
            ssVehicle vVehicle = colliderOwner.GetComponent<ssVehicle>();
            // The bullet's own vehicle and ghost-mode vehicles are never chosen.
            if (vVehicle)
            {
                if (vVehicle.irIsBulletOwner(bulletBase))
                { continue; }
                else if (vVehicle.GhostMode)
                { continue; }
            }
            Vector3 toward = colliderOwner.CachedGO.transform.position;
            Vector3 posDiff = toward - base.transform.position;
            float maginitude = posDiff.magnitude;
            int priority = colliderOwner.Priority;
            posDiff = posDiff.normalized;
            float deg = Vector3.Dot(posDiff, base.transform.forward);

            if ((!bIsBoss && deg >= AimDirection) || (bIsBoss && deg >= AimDirectionBoss))
            {
                if (DistanceLock > maginitude && SideRangle > Mathf.Abs(BornPos.x - toward.x))
                {
                    // When Target is null the first qualifying candidate is taken. After that, a
                    // higher Priority replaces the best, and an equal Priority falls to
                    // BIsBetterTargetThanA. Target is not cleared first, so when nothing qualifies
                    // the previous target stays.
                    if (Target == null || priority > bestPriority
                            || (priority == bestPriority && BIsBetterTargetThanA(bestDistance, Target.transform.position, maginitude, toward)))
                    {
                        bestPriority = priority;
                        bestDistance = maginitude;
                        Target = colliderOwner.CachedGO;
                        TargetBoss = vBoss;
                        TargetVehicle = vVehicle;
                    }
                }
            }
		}
	}
}
