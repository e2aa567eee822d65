using UnityEngine;

/// <summary>
/// Marks a track tile's environment trigger (its collider): vehicles passing it treat it as a
/// special trigger rather than an obstacle; the pool turns its collider back on when the tile is
/// reused.
/// </summary>
public class EnvCfg : MonoBehaviour
{
}
