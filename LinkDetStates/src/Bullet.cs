using UnityEngine;

/// <summary>
/// Pooled bullet object: when the pool hands it out again it is put back into the state it was
/// spawned in (scale and rotation) with its particle effects stopped, so nothing of its last
/// flight shows.
/// </summary>
public class Bullet : MonoBehaviour
{
    private Vector3 mSpawnScale = Vector3.one;
    private Quaternion mSpawnRotation = Quaternion.identity;

    void Awake()
    {
        mSpawnScale = transform.localScale;
        mSpawnRotation = transform.localRotation;
    }

    public void Reset(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.transform.localScale = mSpawnScale;
        obj.transform.localRotation = mSpawnRotation;
        ParticleSystem[] systems = obj.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < systems.Length; ++i)
        {
            systems[i].Stop(true);
        }
    }
}
