/*
 * A bridge track piece that keeps its children inactive until the player vehicle comes near,
 * places one random pickup plus a row of rubies on it, and lets vehicles land on its deck. On
 * trigger entry, a vehicle above the parent's height (or any vehicle when UseForPlatform is set)
 * gets CheckLand registered, which clamps its vertical step onto the deck. Vehicles below the deck
 * are pushed down and slowed instead. BridgePickUp configs are initialised in Awake and cleared in
 * OnDestroy before the base class runs.
 */
using UnityEngine;

public class BridgeMisc : TrackMisc
{
    public bool UseForPlatform;
    protected float GroundHeight;
    public BridgePickUp bridgePickup;
    /// <summary>
    /// Compared against a squared distance so no square root is needed; 62500 is 250 units squared.
    /// </summary>
    public float sqrVisibleDistance = 62500.0f;
    protected bool bVisible = false;

    private Transform _playerTrans;
    /// <summary>
    /// Fetched from the player vehicle singleton on first use, and again whenever the cached
    /// transform compares equal to null.
    /// </summary>
    protected Transform playerTrans
    {
        get
        {
            if (_playerTrans == null)
            {
                _playerTrans = ssPlayerVehicle.Instance.selfTransform;
            }
            return _playerTrans;
        }
    }

    private ssPlayerVehicle player;
    protected override void Awake()
    {
        base.Awake();
        bridgePickup.Init();
        ssGameWorld.ActiveChildren(selfTrans, false);
    }

    protected override void OnDestroy()
    {
        bridgePickup.Clear();
        base.OnDestroy();
    }

    protected override void Update()
    {
        // Once activated the bridge stays visible, so the distance test stops after the first hit.
        if (!bVisible
            && Vector3.SqrMagnitude(playerTrans.position - selfTrans.position) < sqrVisibleDistance)
        {
            bVisible = true;
            ssGameWorld.ActiveChildren(selfTrans, true);
        }
        base.Update();
    }

    protected override void PutRandomPickupItem()
    {
        BoxCollider collider = this.collider as BoxCollider;
        float selftransZ = selfTrans.localScale.z;
        float selftransX = selfTrans.lossyScale.x * collider.size.x;

        // One slot per 5 units of world width. With an even count, e.g. width 20 gives 4, the
        // offset is ±2.5 or ±5.0, because the integer Range excludes its upper bound. With an odd
        // count, e.g. 15 gives 3, which becomes 2, the offset is 0 or ±5.
        int itemCountPernumX = Mathf.RoundToInt(selftransX / 5.0f);
        GameObject obj = bridgePickup.items.GetRandomItem(ssScoreMgr.Instance.Level, selfTrans.parent);
        Vector3 pos = ssUtil.ZeroVect;

        int randomAdd = -1;
        if (Random.Range(0, 2) == 1)
        {
            randomAdd = 1;
        }
        if (itemCountPernumX % 2 == 0) //偶数
        {
            pos.x += randomAdd * Random.Range(1, itemCountPernumX / 2 + 1) * 2.5f;
        }
        else
        {
            itemCountPernumX = (itemCountPernumX + 1) / 2;
            pos.x += randomAdd * Random.Range(0, itemCountPernumX) * 5.0f;
        }
        // Positions are local to the parent: z starts at minus half the local z scale, and each
        // ruby then steps forward by RubyInterval.
        pos.z = -selftransZ / 2.0f;

        if (obj)
        {
            obj.transform.localPosition = pos;
        }

        for (int i = 0; i < bridgePickup.RubyCount; i++)
        {

            pos.z += bridgePickup.RubyInterval;
            obj = ssGameWorld.Clone(bridgePickup.ruby.pool, selfTrans.parent);
            if (obj)
            {
                obj.transform.localPosition = pos;
                ssPickupItem item = obj.GetComponent<ssPickupItem>();
                if (item != null)
                {
                    // Staggers the rubies' animations by 0.1 s per index.
                    item.DelayPlayAnim(0.1f * i);
                }
            }
        }
        base.PutRandomPickupItem();
    }

    protected override void _OnTriggerEnter(ssVehicle vehicle)
    {
        GroundHeight = selfTrans.parent.localPosition.y;
        // Platforms and vehicles already above the deck height can land; the rest pass underneath
        // and lose 20% of their forward speed.
        if (UseForPlatform || vehicle.Position.y > GroundHeight)
        {
            if (vehicle.RegisterBridge(CheckLand, GroundHeight))
            {
                // IsJumping is set only on a fresh registration, so CheckLand's jumping test can
                // then land the vehicle.
                vehicle.IsJumping = true;
            }
        }
        else
        {
            vehicle.Velocity.y = -2;
            vehicle.Velocity.z *= 0.8f;
        }
    }

    protected override void _OnTriggerExit(ssVehicle vehicle)
    {
        if (vehicle.UnRegisterBridge(CheckLand))
        {
            vehicle.IsJumping = true;
        }
    }

    /// <summary>
    /// The vehicle calls this with its planned vertical move; when a falling vehicle would pass
    /// below GroundHeight, moveY is cut so it ends exactly on the deck. Example: ground 5, y 5.3
    /// and moveY -0.5 give deltaY -0.2, so moveY becomes -0.3.
    /// </summary>
    protected virtual void CheckLand(ssVehicle vehicle, ref float moveY)
    {
        if (vehicle.IsJumping)
        {
            float currentY = vehicle.Position.y;
            float nextY = currentY + moveY;
            float deltaY = nextY - GroundHeight;
            if (deltaY < 0 && vehicle.Velocity.y <= 0)
            {
                // An overshoot below DeadPlane resets the vehicle first; the clamp and OnLanded
                // still run afterwards.
                if (deltaY < vehicle.DeadPlane)
                {
                    vehicle.Reset(null);
                }

                moveY = GroundHeight - currentY;
                vehicle.OnLanded();
            }
        }
    }

    /// <summary>
    /// Serialized pickup settings; Init and Clear forward to both configs in the same order.
    /// </summary>
    [System.Serializable]
    public class BridgePickUp
    {
        public ProbalityItemsCfg items;
        public PrefabCfg ruby;
        public int RubyCount = 5;
        public float RubyInterval = 10;

        public void Init()
        {
            items.Init();
            ruby.Init();
        }

        public void Clear()
        {
            items.Clear();
            ruby.Clear();
        }
    }
}
