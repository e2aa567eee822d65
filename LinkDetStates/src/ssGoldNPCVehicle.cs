/*
 * Gives an NPC vehicle a golden coin that it spawns on its first live update and keeps tied to
 * itself. The coin is cloned under the mesh 0.5 up and 10 behind, then moved under the track tile
 * at the vehicle's z, which keeps that world spot, and set to follow this vehicle. It is recycled
 * after the destroy delay and re-parented on compass updates.
 */
using UnityEngine;

[System.Serializable]
public class ssGoldNPCVehicle : ssNPCVehicle {

    GameObject coin;
    bool hasGenerateCoin;
    public PrefabCfg GoldenCoin;

    protected override void OnDestroy()
    {
        GoldenCoin.Clear();
        base.OnDestroy();
    }

    protected override void Awake()
    {
        base.Awake();
        GoldenCoin.Init();
    }

    public override void Reset(GameObject Prefab)
    {
        base.Reset(Prefab);
        // Lets a reused vehicle spawn a coin again.
        hasGenerateCoin = false;
    }

    public void ResetCoin()
    {
        coin = null;
    }

    public bool IsAlive()
    {
        return !bNormalDestroied && !bPrepareDestroied && gameObject.active;
    }

    public override void DestroyNPCCar(float delay = 2.0f, bool NeedFire = false, bool NeedOther = false, DestroyType type = DestroyType.EDT_NORMAL, bool bForceEffect = false)
    {
        // Ignores repeated destroys and inactive cars.
        if (bNormalDestroied || bPrepareDestroied || !gameObject.active)
            return;

        if (coin)
        {
            coin.GetComponent<ssObjectPool>().Recycle(delay);
            coin = null;
        }

        base.DestroyNPCCar(delay, NeedFire, NeedOther, type, bForceEffect);
    }

    protected override void OnUpdateCompass(Transform newParent)
    {
        if (coin)
            coin.GetComponent<ssFollowCoin>().transform.parent = newParent;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        if (!IsAlive())
            return;
        if (!hasGenerateCoin)
        {
            // Set before spawning, so a missing tile means no coin this life rather than a retry
            // every frame.
            hasGenerateCoin = true;

            GameObject tile = ssTrackManager.Instance.GetTileByZ(Position.z);
            if (tile)
            {
                coin = ssGameWorld.Clone(GoldenCoin.pool, meshObjTransform);
                if (coin)
                {
                    coin.transform.localPosition = new Vector3(0, 0.5f, -10);
                    coin.transform.parent = tile.transform;
                    coin.GetComponent<ssFollowCoin>().SetFollowTarget(this);
                }
            }
        }
    }
}
