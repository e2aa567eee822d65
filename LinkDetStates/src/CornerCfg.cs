using UnityEngine;

/// <summary>
/// A corner's drift setup (on the pooled corner root): drift animation per lane for the player
/// and the NPCs, where each lane's drift starts, and the speeds the animations were made for.
/// </summary>
public class CornerCfg : MonoBehaviour
{
    /// <summary>
    /// Player car speed the drift animations play at rate 1.
    /// </summary>
    public float DriftSpeed = 40f;
    public float NPCDriftSpeed = 40f;
    /// <summary>
    /// Two animations per lane (inner and outer line), blended by the drift ratio.
    /// </summary>
    public string[] PlayerVehicleDriftAnimName;
    public string[] NPCVehicleDriftAnimName;
    /// <summary>
    /// Start point of each lane's drift.
    /// </summary>
    public GameObject[] animStarters;

    /// <summary>
    /// Gives the corner root back to its pool.
    /// </summary>
    public void Recycle()
    {
        ssObjectPool pool = GetComponent<ssObjectPool>();
        if (pool != null)
        {
            pool.Recycle(-1f, false);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
