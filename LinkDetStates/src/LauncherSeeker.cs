/*
 * Picks and tracks one target within DistanceLock inside a cone around the owner's forward, or
 * around its backward direction for SEEK_DIR.BACK. It turns this transform toward the target on
 * the horizontal plane and shows a pooled aim-warning marker. Update drives everything each frame.
 * While the target stays valid, Update unlocks it once it leaves range or the cone. Without a
 * target, it rescans only after TimeToLock seconds have passed since the last unlock. The result
 * is pushed to LauncherBase.Target every frame, and targetPos is refreshed at the end of the
 * frame.
 */
using System;
using UnityEngine;

public class LauncherSeeker : MonoBehaviour
{
  public float TimeToLock;
  public float DistanceLock = 200f;
  public float AimDirection = 0.4f;
  public float AimSpeed = 1f;
  public float MinDirPricise = 0.9f;
  public float AimPauseBeforeFire;
  public float AimPauseAfterFire;
  public float WarningPosDistance = 30f;
  public SEEK_DIR seekDir = SEEK_DIR.BACK;
  public ssObjectPool AimWarning;
  [HideInInspector]
  public Vector3 targetPos = new Vector3();
  [HideInInspector]
  public GameObject Target;
  [HideInInspector]
  public ssVehicle TargetSSVehicle;
  [HideInInspector]
  public bool InMinPricise = true;
  private float timetolockcount;
  private LauncherBase launcher;
  private float TargetWarningPosDistance;
  private float CurWarningPosDistance;
  private GameObject AimWarningInst;

  private void Awake()
  {
    this.launcher = this.GetComponent<LauncherBase>();
    // CurWarningPosDistance starts at 0, so the marker eases outward from the launcher toward
    // WarningPosDistance.
    this.TargetWarningPosDistance = this.WarningPosDistance;
  }

  public void SeekTarget()
  {
    if (!(this.launcher != null))
      return;
    Vector3 pos = this.transform.position;
    // The overlap test fills CollisionEngine.QueryResult, and only its first hitCount entries
    // belong to this query.
    int hitCount = CollisionEngine.OverlapTestSphere(ref pos, this.DistanceLock, this.launcher.MoveSweepGroupMask);
    // The very large starting distance lets the first qualifying hit win.
    float nearestDistance = 2.1474836E+09f;
    CollisionEngine.FHitObject[] queryResult = CollisionEngine.QueryResult;
    for (int index = 0; index < hitCount; ++index)
    {
      CollisionBehaviour colliderOwner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(queryResult[index].Index);
      if (!(colliderOwner == null) && colliderOwner.CachedGO.active)
      {
        Vector3 normalized = (colliderOwner.CachedGO.transform.position - this.transform.position).normalized;
        float magnitude = (colliderOwner.CachedGO.transform.position - this.transform.position).magnitude;
        Vector3 forward = this.launcher.Owner.transform.forward;
        if (this.seekDir == SEEK_DIR.BACK)
          forward = -forward;
        // A dot product of unit vectors is the cosine of the angle between them. The default
        // AimDirection of 0.4 accepts hits within about 66 degrees of the seek direction.
        float facing = Vector3.Dot(normalized, forward);
        // The nearest qualifying hit is kept. Target is not reset in this method, because Update
        // clears it before calling.
        if (facing >= this.AimDirection && this.DistanceLock > magnitude && nearestDistance > magnitude)
        {
          nearestDistance = magnitude;
          this.Target = colliderOwner.CachedGO;
          this.targetPos = this.GetLockPos();
        }
      }
    }
  }

  private Vector3 GetLockPos()
  {
    Vector3 lockPos = Vector3.zero;
    // Returns Vector3.zero when there is no active target.
    if ((bool) this.Target && this.Target.active)
    {
      lockPos = this.Target.transform.position;
      if ((bool) this.TargetSSVehicle)
        lockPos = this.TargetSSVehicle.GetClosestSubTrackPos();
    }
    return lockPos;
  }

  public void Update()
  {
    if ((bool) this.launcher)
    {
      if ((bool) this.Target && this.Target.active)
      {
        Vector3 normalized = (this.targetPos - this.transform.position).normalized;
        float magnitude = (this.targetPos - this.transform.position).magnitude;
        Vector3 seekForward = this.launcher.Owner.transform.forward;
        if (this.seekDir == SEEK_DIR.BACK)
          seekForward = -seekForward;
        Vector3 launcherForward = this.launcher.transform.forward;
        float seekFacing = Vector3.Dot(normalized, seekForward);
        float launcherFacing = Vector3.Dot(normalized, launcherForward);
        // Unlock stamps the current time, so the next scan waits TimeToLock seconds.
        if (magnitude > this.DistanceLock || seekFacing <= this.AimDirection)
          this.Unlock();
        // This tests the launcher's own facing rather than the seek direction. A MinDirPricise of
        // 0.9 means within about 26 degrees.
        if (launcherFacing >= this.MinDirPricise)
          this.InMinPricise = true;
        else
          this.InMinPricise = false;
      }
      else if ((double) this.timetolockcount + (double) this.TimeToLock < (double) Time.time)
      {
        // A stale or inactive Target is dropped first, so SeekTarget starts from nothing.
        if ((bool) this.Target)
        {
          this.Target = null;
          this.TargetSSVehicle = null;
        }
        this.SeekTarget();
        this.InMinPricise = true;
      }
      // The launcher receives null here when no target is held.
      this.launcher.Target = this.Target;
    }
    if ((bool) this.Target)
    {
      Vector3 normalized = (this.targetPos - this.transform.position).normalized;
      // Zeroing y makes the turn yaw only, so the launcher never tilts up or down.
      normalized.y = 0.0f;
      Quaternion lookRotation = Quaternion.LookRotation(normalized);
      // The Slerp factor deltaTime*AimSpeed closes a fraction of the remaining angle each frame.
      // At AimSpeed 1 and 60 fps, that is about 1.7%.
      this.transform.rotation = Quaternion.Slerp(this.transform.rotation, lookRotation, Time.deltaTime * this.AimSpeed);
    }
    else
      this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.identity, Time.deltaTime * this.AimSpeed);
    this.UpdateAimWarning();
    // targetPos is refreshed after aiming, so the next frame's range and cone checks use the new
    // lock point.
    this.targetPos = this.GetLockPos();
  }

  private void Unlock()
  {
    this.timetolockcount = Time.time;
    this.Target = null;
    this.TargetSSVehicle = null;
  }

  private void UpdateAimWarning()
  {
    this.UpdateWarningPosDistance();
    if (this.Target != null)
    {
      Vector3 warningPos = this.GetWarningPos();
      // The marker is allocated once when a target appears, and only if a warning pool is
      // assigned.
      if (this.AimWarningInst == null && (bool) this.AimWarning)
        this.AimWarningInst = this.AimWarning.Alloc(warningPos, Quaternion.identity, -1f);
      if (!(bool) this.AimWarningInst)
        return;
      this.AimWarningInst.transform.position = warningPos;
    }
    else
    {
      if (!(this.AimWarningInst != null))
        return;
      // The marker goes back to its pool as soon as the target is lost.
      this.AimWarningInst.GetComponent<ssObjectPool>().Recycle(-1f, false);
      this.AimWarningInst = null;
    }
  }

  private void UpdateWarningPosDistance()
  {
    if (this.Target != null)
    {
      Vector3 flatToTarget = this.targetPos - this.transform.position;
      flatToTarget.y = 0.0f;
      // Horizontal distance to the lock point, so height differences do not push the marker.
      this.TargetWarningPosDistance = flatToTarget.magnitude;
    }
    else
      this.TargetWarningPosDistance = this.WarningPosDistance;
    // Eases with a deltaTime factor. For example, going from 0 toward 30 with a 0.02 s frame moves
    // the distance to 0.6.
    this.CurWarningPosDistance = Mathf.Lerp(this.CurWarningPosDistance, this.TargetWarningPosDistance, Time.deltaTime);
  }

  public Vector3 GetWarningPos()
  {
    Vector3 flatForward = this.transform.forward;
    flatForward.y = 0.0f;
    Vector3 direction = flatForward.normalized;
    // The marker sits along the launcher's flattened forward at ground height y = 0.
    Vector3 warningPos = this.transform.position + direction * this.CurWarningPosDistance;
    warningPos.y = 0.0f;
    return warningPos;
  }
}
