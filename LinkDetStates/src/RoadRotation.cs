using UnityEngine;

/// <summary>
/// The turning road shown around the track while the player is in the award level.
/// </summary>
public class RoadRotation : BaseBehaviour
{
    /// <summary>
    /// Degrees a second around the track direction.
    /// </summary>
    public float RotateSpeed = 30f;

    bool mRotating;

    public void EnterAwardLevel()
    {
        CachedTM.localRotation = Quaternion.identity;
        CachedGO.SetActiveRecursively(true);
        mRotating = true;
    }

    public void ExitAwardLevel()
    {
        mRotating = false;
        CachedTM.localRotation = Quaternion.identity;
    }

    protected override void Update()
    {
        base.Update();
        if (mRotating)
        {
            CachedTM.Rotate(Vector3.forward, RotateSpeed * Time.deltaTime);
        }
    }

    public override void PoolReset()
    {
        base.PoolReset();
        mRotating = false;
    }
}
