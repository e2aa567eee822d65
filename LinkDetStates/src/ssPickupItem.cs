using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the items lying on the track (gems, barriers, bombs, missiles, boosts...): what the
/// player's vehicle picks up or runs into. Pooled; Reset makes a recycled item new again.
/// </summary>
public class ssPickupItem : MonoBehaviour
{
    /// <summary>
    /// Id counted in the race's pickup statistics.
    /// </summary>
    public int ItemID;
    public GameObject PickupEffect;
    public float sqrVisibleDistance = 90000f;
    public float maxSqrDistanceToEnableCollider = 2500f;
    public float BoxMoveMinPlayerSpeed = 10f;
    public float FollowSpeed = 60f;

    [System.NonSerialized]
    public bool bAlive = true;

    protected bool ShouldUpdate = true;
    protected bool bVisible;
    protected Transform selfTrans;
    protected ssPlayerVehicle player;
    protected Transform playerTrans;

    public Vector3 Position
    {
        get { return selfTrans != null ? selfTrans.position : transform.position; }
    }

    /// <summary>
    /// Items that may be picked up while the game runs a friend relay or ghost rider.
    /// </summary>
    public virtual bool CanPickdeUpInFriendRelay
    {
        get { return false; }
    }

    /// <summary>
    /// Items that may be picked up while the player flies on wings.
    /// </summary>
    public virtual bool CanPickUpInWingFlyStatue
    {
        get { return false; }
    }

    protected virtual void Start()
    {
        selfTrans = transform;
        player = ssPlayerVehicle.Instance;
        if (player != null)
        {
            playerTrans = player.transform;
        }
        bAlive = true;
    }

    /// <summary>
    /// Shows the item once the player comes near and enables its collider when closer still.
    /// </summary>
    protected virtual void Update()
    {
        if (selfTrans == null || playerTrans == null)
        {
            return;
        }
        float sqrDist = Vector3.SqrMagnitude(playerTrans.position - selfTrans.position);
        if (!bVisible && sqrDist < sqrVisibleDistance)
        {
            bVisible = true;
            ssGameWorld.ActiveChildren(selfTrans, true);
        }
        if (bVisible && collider != null && !collider.enabled && sqrDist < maxSqrDistanceToEnableCollider)
        {
            collider.enabled = true;
        }
    }

    public virtual void Reset()
    {
        bAlive = true;
        ShouldUpdate = true;
        bVisible = false;
        StopAllCoroutines();
    }

    /// <summary>
    /// The vehicle took the item: it takes effect, shows its effect and goes back to its pool.
    /// </summary>
    public virtual void PickedUpBy(ssVehicle TheVehicle)
    {
        if (!bAlive)
        {
            return;
        }
        Affect(TheVehicle);
        PlayEffects(TheVehicle);
        bAlive = false;
        ssObjectPool pool = GetComponent<ssObjectPool>();
        if (pool != null)
        {
            pool.Recycle(-1f, false);
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Counts the item in the race's pickup statistics when the player took it.
    /// </summary>
    protected virtual void Affect(ssVehicle TheVehicle)
    {
        if (TheVehicle != null && !TheVehicle.IsNPC())
        {
            GameDataStaticMgr.AddPickUpItem(ItemID);
        }
    }

    protected virtual void PlayEffects(ssVehicle TheVehicle)
    {
        if (PickupEffect != null && selfTrans != null)
        {
            Instantiate(PickupEffect, selfTrans.position, selfTrans.rotation);
        }
    }

    /// <summary>
    /// Moves the item towards the player (magnet).
    /// </summary>
    protected void FollowPlayer()
    {
        if (selfTrans == null || playerTrans == null)
        {
            return;
        }
        float step = (FollowSpeed + Mathf.Abs(player.Velocity.z)) * Time.deltaTime;
        selfTrans.position = Vector3.MoveTowards(selfTrans.position, playerTrans.position, step);
    }

    /// <summary>
    /// Plays the item's animation after delay seconds.
    /// </summary>
    public void DelayPlayAnim(float delay)
    {
        if (gameObject.active)
        {
            StartCoroutine(PlayAnimAfter(delay));
        }
    }

    IEnumerator PlayAnimAfter(float delay)
    {
        yield return new WaitForSeconds(delay);
        Animation anim = GetComponentInChildren<Animation>();
        if (anim != null)
        {
            anim.Play();
        }
    }

    // Callbacks of the cut (close pass) test, see CutTester.InitCutTest.
    public int GetChannel()
    {
        return (int)(Position.x / 5f);
    }

    public Vector3 GetPosition()
    {
        return Position;
    }

    public Vector3 GetBackColliderPosition()
    {
        BoxCollider box = collider as BoxCollider;
        Vector3 res = Vector3.zero;
        if (box != null)
        {
            Vector3 pos = Position;
            res.x = pos.x + box.center.x;
            res.y = pos.y + box.center.y;
            res.z = pos.z + box.center.z - box.size.z / 2f;
        }
        return res;
    }

    public Vector3 GetSelfBoxColliderSize()
    {
        BoxCollider box = collider as BoxCollider;
        return box != null ? box.size : Vector3.zero;
    }
}
