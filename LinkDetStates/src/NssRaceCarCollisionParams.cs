using UnityEngine;

/// <summary>
/// Collision tuning of a drift car: its size and mass, how much speed hits take, and the
/// animations played on hits, wrecks and restores.
/// </summary>
public class NssRaceCarCollisionParams : MonoBehaviour
{
    public float CarLength;
    public float CarWidth;
    public float CarMass = 1f;
    /// <summary>
    /// Resistance to being turned by a hit.
    /// </summary>
    public float CarInertness = 1f;
    public float BackCollisionLoseRatio;
    public float BackCollisionFriction;
    public float SideCollisionLoseRatio;
    public float SideCollisionFriction;
    public float CarCollisionNormalDecaySpeed = 1f;
    /// <summary>
    /// Hit animation by CarCarCollisionType.
    /// </summary>
    public string[] CollisionAnimations;
    public string SelfDestroyAnimation;
    public string OtherDestroyAnimation;
    public string RaceCarAnimationRestore;
    public string RaceCarAnimationIdel;
}
