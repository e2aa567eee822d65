using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rear-view mirror camera of the item race while the player's missile or mine is out: it
/// follows the observed bullet (behind a missile, above a mine) and hands the mirror back to the
/// rear view once every bullet it listens to has exploded and the explosion has been seen for
/// lingerTime seconds.
/// </summary>
public class irMissleCamera : MonoBehaviour
{
    public Vector3 missileOffset = new Vector3(0f, 3f, -8f);
    public Vector3 mineOffset = new Vector3(0f, 12f, -6f);
    public float lingerTime = 1f;

    private Camera cam;
    private BulletBase observeTarget;
    private IR_MINI_CAMERA_FOLLOW_MODE followMode;
    private List<BulletBase> listenTargets = new List<BulletBase>();
    private Vector3 lastTargetPos;
    private float backTime = -1f;

    /// <summary>
    /// The lookup runs lazily and is cached. GetComponentInChildren also checks this object itself.
    /// </summary>
    private Camera Cam
    {
        get
        {
            if (cam == null)
            {
                cam = GetComponentInChildren<Camera>();
            }
            return cam;
        }
    }

    public void Enable()
    {
        if (Cam != null)
        {
            Cam.enabled = true;
        }
        // Re-enabling cancels any pending hand-back to the rear view.
        backTime = -1f;
    }

    public void Disalbe()
    {
        if (Cam != null)
        {
            Cam.enabled = false;
        }
        // Targets are dropped, so a later Enable starts with nothing to follow or wait for.
        observeTarget = null;
        listenTargets.Clear();
        backTime = -1f;
    }

    public void SetObserveTarget(BulletBase bullet, IR_MINI_CAMERA_FOLLOW_MODE mode)
    {
        observeTarget = bullet;
        followMode = mode;
        if (bullet != null)
        {
            // Seeded now, so the first LateUpdate already aims at the bullet.
            lastTargetPos = bullet.transform.position;
        }
        backTime = -1f;
    }

    public void AddListenTarget(BulletBase bullet)
    {
        if (bullet != null && !listenTargets.Contains(bullet))
        {
            listenTargets.Add(bullet);
        }
        // Any call cancels a pending hand-back, even with a null or already listed bullet.
        backTime = -1f;
    }

    public void OnTargetExplode(BulletBase bullet)
    {
        if (bullet != null && bullet == observeTarget)
        {
            // The last position is kept, so the camera stays on the blast point while it lingers.
            lastTargetPos = bullet.transform.position;
            observeTarget = null;
        }
        listenTargets.Remove(bullet);
        if (listenTargets.Count == 0)
        {
            // The linger starts when the list empties. This includes an explosion of a bullet that
            // was never listened to while the list is empty.
            backTime = Time.time + lingerTime;
        }
    }

    private void LateUpdate()
    {
        if (Cam == null || !Cam.enabled)
        {
            return;
        }

        // While the target is inactive, the camera holds its last known position.
        if (observeTarget != null && observeTarget.gameObject.active)
        {
            lastTargetPos = observeTarget.transform.position;
        }
        Vector3 offset = followMode == IR_MINI_CAMERA_FOLLOW_MODE.IR_MINI_CAMERA_FOLLOW_MODE_MINE ? mineOffset : missileOffset;
        Transform camTrans = Cam.transform;
        camTrans.position = lastTargetPos + offset;
        camTrans.LookAt(lastTargetPos);

        // Destroyed Unity objects compare equal to null, so bullets destroyed without an explode
        // callback drop out here.
        listenTargets.RemoveAll(delegate(BulletBase b) { return b == null; });
        // A negative backTime means not armed. Example: lingerTime 1 and an explosion at 10 s hand
        // back on the first frame at or after 11 s.
        if (backTime > 0f && Time.time >= backTime && listenTargets.Count == 0)
        {
            backTime = -1f;
            Disalbe();
            if (irItemRaceManager.Instance != null)
            {
                irItemRaceManager.Instance.SetMiniCamMode(IR_MINI_CAMERA_MODE.IR_MINI_CAMERA_MODE_REAR);
            }
        }
    }
}
