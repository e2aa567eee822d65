using System;
using UnityEngine;

/// <summary>
/// A function tile of a theme track (ice, sea, boost strip...): the box a vehicle drives over and
/// what driving over it does. A vehicle that hits the tile hands its ssThemeTrackFunctionTileEffect
/// to CreateEffect, which applies this tile for the frame.
/// </summary>
public class ssThemeTrackTilePhysicalMaterial : CollisionBehaviour
{
    /// <summary>
    /// Played on entering the tile when the vehicle's speed, as a fraction of its top speed, is at
    /// least speedFactor; entries are ordered from the highest threshold down.
    /// </summary>
    [Serializable]
    public class EnterTileEffect
    {
        public float speedFactor;
        public AnimationCurve accCurve;
        public string socketName;
        public GameObject vfx;
    }

    /// <summary>
    /// Shown at the vehicle's socket while it stays on the tile.
    /// </summary>
    [Serializable]
    public class ContinuousEffect
    {
        public string socketName;
        public GameObject vfx;
    }

    [Serializable]
    public class HorizontalMoveParam
    {
        public PhysicalObject.HorizontalMoveType horizontalMoveType;
        public float horizontalAcc;
        public AnimationCurve rotationSpeedCurve;
    }

    /// <summary>
    /// A vertical path taken with the probability band [proLow, proHigh] of a 0..1 roll.
    /// </summary>
    [Serializable]
    public class MoveVerticalPath
    {
        public float proLow;
        public float proHigh;
        public AnimationCurve curve;
    }

    /// <summary>
    /// Function tile type from the formation data; tiles of one type count as one surface.
    /// </summary>
    [NonSerialized]
    public int tileType = -1;

    public EnterTileEffect[] enterEffectArray;
    public ContinuousEffect[] continuousEffectArray;
    public HorizontalMoveParam horizontalMoveParam;
    public MoveVerticalPath[] moveVerticalPath;
    public AnimationCurve landVerticalMovePath;

    public void CreateEffect(ssThemeTrackFunctionTileEffect effect)
    {
        if (effect != null)
        {
            effect.AffectByTile(this);
        }
    }
}
