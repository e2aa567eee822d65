using UnityEngine;

/// <summary>
/// A track object that comes back refreshTime seconds after it was destroyed (destroyTime, in
/// Time.time).
/// </summary>
public class ScenceRefreshObject : MonoBehaviour
{
    public float refreshTime = 10f;
    [System.NonSerialized]
    public float destroyTime;
}
