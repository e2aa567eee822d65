/*
 * Seeker that rescans every SeekCDTime seconds and snaps this transform straight at the chosen
 * target every frame. A scan keeps in-range colliders inside a cone around this transform's own
 * forward, with a separate threshold for bosses. It prefers the highest Priority and breaks ties
 * with BIsBetterTargetThanA. Tracking aims at a boss's targetSpot when one exists and resets to
 * identity without a live target.
 */
using System;
using UnityEngine;

public class LauncherSeekerB : MonoBehaviour
{
  public float SeekCDTime = 0.333f;
  public float DistanceLock = 200f;
  public float AimDirection = 0.2f;
  public float AimDirectionBoss = 0.2f;
  [HideInInspector]
  public GameObject Target;
  private float nextSeekTime;
  private LauncherBase launcher;
  protected dfEnemyBoss TargetBoss;

  private void Awake()
  {
    this.launcher = this.GetComponent<LauncherBase>();
    this.nextSeekTime = 0.0f;
  }

  private void OnEnable()
  {
    // Clearing on enable stops a target from an earlier activation from being tracked.
    this.Target = null;
    this.TargetBoss = null;
  }

  public void SeekTarget()
  {
    // Each scan starts empty, so Target ends as null if nothing qualifies.
    this.Target = null;
    this.TargetBoss = null;
    Vector3 pos = this.transform.position;
    int hitCount = CollisionEngine.OverlapTestSphere(ref pos, this.DistanceLock, this.launcher.MoveSweepGroupMask);
    int bestPriority = 0;
    float bestDistance = 2.1474836E+09f;
    CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
    for (int index = 0; index < hitCount; ++index)
    {
      CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(queryResult[index].Index);
      if (!(colliderOwner == null) && colliderOwner.CachedGO.active)
      {
        dfEnemyBoss boss = colliderOwner.GetComponent<dfEnemyBoss>();
        bool isBoss = boss != null;
        Vector3 position = colliderOwner.CachedGO.transform.position;
        Vector3 toTarget = position - this.transform.position;
        float magnitude = toTarget.magnitude;
        int priority = colliderOwner.Priority;
        Vector3 normalized = toTarget.normalized;
        float facing = Vector3.Dot(normalized, this.transform.forward);
        // Boss targets use their own cone threshold.
        if ((!isBoss && facing >= this.AimDirection || isBoss && facing >= this.AimDirectionBoss) && this.DistanceLock > magnitude)
        {
          // The first qualifying hit is always taken, since Target is still null. Later hits
          // replace it with a higher Priority, or on equal Priority through the tie-break.
          if (this.Target == null || priority > bestPriority || priority == bestPriority && this.BIsBetterTargetThanA(bestDistance, this.Target.transform.position, magnitude, position))
          {
            bestPriority = priority;
            bestDistance = magnitude;
            this.Target = colliderOwner.CachedGO;
            this.TargetBoss = boss;
          }
        }
      }
    }
  }

  private bool BIsBetterTargetThanA(float aDis, Vector3 aPos, float bDis, Vector3 bPos)
  {
    Vector3 position = this.transform.position;
    double aOffsetX = (double) Mathf.Abs(position.x - aPos.x);
    double bOffsetX = (double) Mathf.Abs(position.x - bPos.x);
    // If the two x offsets differ by less than 0.1, the nearer target wins. Otherwise the smaller
    // x offset wins. For example, offsets 2.0 and 1.95 are decided by distance, while offsets 2.0
    // and 1.5 pick b.
    return (double) Mathf.Abs((float) (aOffsetX - bOffsetX)) < 0.100000001490116 ? (double) aDis > (double) bDis : aOffsetX > bOffsetX;
  }

  private void UpdateSeek()
  {
    if (Time.time <= this.nextSeekTime)
      return;
    this.SeekTarget();
    // Scans run at most once per SeekCDTime, and tracking still runs every frame.
    this.nextSeekTime = Time.time + this.SeekCDTime;
  }

  public void Update()
  {
    this.UpdateSeek();
    this.UpdateTrack();
  }

  private void UpdateTrack()
  {
    bool hasTarget = false;
    Vector3 aimPos = Vector3.zero;
    if ((bool) this.Target && this.Target.active)
    {
      aimPos = this.Target.transform.position;
      // A boss with a targetSpot is aimed at that spot instead of its root.
      if ((bool) this.TargetBoss && (bool) this.TargetBoss.targetSpot)
        aimPos = this.TargetBoss.targetSpot.position;
      hasTarget = true;
    }
    else
    {
      // A destroyed or inactive target is dropped right away, without waiting for the next scan.
      this.Target = null;
      this.TargetBoss = null;
    }
    if (hasTarget)
    {
      Vector3 normalized = (aimPos - this.transform.position).normalized;
      Quaternion lookRotation = Quaternion.LookRotation(normalized);
      // The rotation is set directly with no easing.
      this.transform.rotation = lookRotation;
    }
    else
      this.transform.rotation = Quaternion.identity;
  }
}
