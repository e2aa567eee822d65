using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the flying enemies of boss mode (mechas, bosses, boss minions): hit points and what a
/// hit does, the weapons in Weapons fired through a WeaponController, and the move of each frame
/// (MoveDelta, from CalcMoveDelta, swept against MoveSweepGroupMask). Killing one runs PostDestory
/// once; the subclasses play the death and recycle it.
/// </summary>
public class dfMecha : CollisionBehaviour
{
    /// <summary>
    /// One weapon slot of a mecha or boss: which weapon it carries and where, whether it is armed,
    /// whether it fires from a fixed lane (for fixedTime seconds), the warning shown before it fires
    /// and the animation that readies it.
    /// </summary>
    [System.Serializable]
    public class WeaponInfo
    {
        [System.NonSerialized]
        public uint weaponID;
        [System.NonSerialized]
        public bool bEnable;

        public Transform weaponSocket;
        public Transform weaponShowSocket;
        /// <summary>Extra parts shown on the mecha while this weapon is mounted.</summary>
        public GameObject[] weaponExtraParts;
        /// <summary>Where this weapon's bullets leave the mecha, when not from the socket.</summary>
        public Transform weaponExtraBulletOuter;

        public bool fixedShoot;
        public float fixedTime;

        public dfWeaponWarningAnm warningAnm = new dfWeaponWarningAnm();
        public dfWeaponPrepareAnm weaponAnm;
    }

    /// <summary>Shooting of a weapon that fires from a fixed lane: idle until the mecha is on a lane centre, then shooting for animTime seconds.</summary>
    public class FixedShootAnim
    {
        public enum shootType
        {
            SHOOT_IDLE,
            SHOOT_SHOOTING,
            SHOOT_OVER,
        }

        public bool bEnable;
        public shootType curShootType = shootType.SHOOT_IDLE;
        public float animTime;
    }

    /// <summary>Shooting of a weapon that fires from wherever the mecha is.</summary>
    public class UnFixedShoot
    {
        public bool bEnable;
    }

    public float MaxHP = 100f;
    [System.NonSerialized]
    public float HP = 100f;
    /// <summary>Damage done to the player on ramming.</summary>
    public int COLLISIONDAMAGE = 0;
    /// <summary>Score for destroying it.</summary>
    public uint SCORE = 0;

    public WeaponInfo[] Weapons = new WeaponInfo[0];

    [System.NonSerialized]
    public bool bPendingKill;
    [System.NonSerialized]
    public bool bDestory;

    /// <summary>While false the weapons do not fire.</summary>
    [System.NonSerialized]
    public bool bShoot = true;

    /// <summary>This frame's move, in the parent's space.</summary>
    [System.NonSerialized]
    public Vector3 MoveDelta;
    /// <summary>Share of its speed the mecha moves at (bullet time, events).</summary>
    [System.NonSerialized]
    public float SpeedCoef = 1f;

    protected WeaponController weaponController;
    /// <summary>Shooting state of each weapon slot, fixed-lane or free (filled by InitWeapon).</summary>
    protected Dictionary<int, FixedShootAnim> mFixedShootAnm = new Dictionary<int, FixedShootAnim>();
    protected Dictionary<int, UnFixedShoot> mUnFixedShootAnm = new Dictionary<int, UnFixedShoot>();

    public Animation mDeathAnm;
    /// <summary>Played when the mecha appears.</summary>
    public SoundEffectType spawnSound = SoundEffectType.NONE;
    private bool weaponsEnabled;
    [System.NonSerialized]
    public float LastHpChangeTime;

    /// <summary>The groups the mecha's move is swept against.</summary>
    protected virtual EColliderGroup MoveSweepGroupMask
    {
        get { return EColliderGroup.Bullet; }
    }

    protected override void Awake()
    {
        base.Awake();
        HP = MaxHP;
    }

    public override void PoolReset()
    {
        base.PoolReset();
        bPendingKill = false;
        bDestory = false;
        bShoot = true;
        MoveDelta = Vector3.zero;
        SpeedCoef = 1f;
        CeaseFireWeapon();
        weaponsEnabled = false;
    }

    public bool IsActivated()
    {
        return CachedGO.active && !bPendingKill;
    }

    #region Hit points
    /// <summary>Takes damage off HP (not below 0) and tells how much was taken.</summary>
    public virtual float UpdateHP(float damage)
    {
        float taken = Mathf.Min(Mathf.Max(0f, damage), HP);
        HP -= taken;
        return taken;
    }

    /// <summary>
    /// A hit: subclasses take the HP first (UpdateHP); here the change is announced and a mecha
    /// out of HP is destroyed.
    /// </summary>
    public virtual float ApplyDamage(float damage, GameObject killer, GameObject _killerOwner, DamageType bType)
    {
        if (bPendingKill)
        {
            return 0f;
        }
        OnHpChanged();
        if (HP <= 0f)
        {
            PostDestory();
        }
        return damage;
    }

    /// <summary>Called after every hit; the base notes when HP last changed.</summary>
    public virtual void OnHpChanged()
    {
        LastHpChangeTime = Time.time;
    }

    /// <summary>The mecha is destroyed: it stops firing and counts as dead from now on.</summary>
    protected virtual void PostDestory()
    {
        bPendingKill = true;
        bDestory = true;
        CeaseFireWeapon();
        SetWeaponEnableState(false);
    }

    #endregion

    #region Weapons
    /// <summary>
    /// Prepares the weapon controller; with addWeapons the weapons of Weapons (by weaponID) are
    /// mounted too, otherwise the caller mounts them from its own config.
    /// </summary>
    protected void InitWeapon(bool addWeapons)
    {
        if (weaponController == null)
        {
            weaponController = new WeaponController(CachedGO);
        }
        weaponController.SetSourceColliderGroup(EColliderGroup.EnemyBullet);
        weaponController.SetTargetColliderGroup(EColliderGroup.Mecha);
        mFixedShootAnm.Clear();
        mUnFixedShootAnm.Clear();
        if (Weapons == null)
        {
            return;
        }
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i] == null)
            {
                continue;
            }
            if (Weapons[i].fixedShoot)
            {
                mFixedShootAnm[i] = new FixedShootAnim();
            }
            else
            {
                mUnFixedShootAnm[i] = new UnFixedShoot();
            }
        }
        if (!addWeapons)
        {
            return;
        }
        for (int i = 0; i < Weapons.Length; i++)
        {
            WeaponInfo info = Weapons[i];
            if (info == null || info.weaponID == 0 || info.weaponSocket == null)
            {
                continue;
            }
            weaponController.AddWeapon(i, info.weaponID, 1u, info.weaponSocket, info.weaponShowSocket != null ? info.weaponShowSocket : info.weaponSocket);
            weaponController.ShowWeapon(i);
            OverRideWeapon(i, info.weaponExtraParts, info.weaponExtraBulletOuter);
        }
    }

    /// <summary>
    /// Shows the extra parts that go with a mounted weapon and makes its bullets leave from the
    /// bullet outer when one is given.
    /// </summary>
    protected void OverRideWeapon(int slot, GameObject[] extraParts, Transform bulletOuter)
    {
        if (extraParts != null)
        {
            for (int i = 0; i < extraParts.Length; i++)
            {
                if (extraParts[i] != null)
                {
                    extraParts[i].SetActiveRecursively(true);
                }
            }
        }
        if (bulletOuter != null && Weapons != null && slot >= 0 && slot < Weapons.Length && Weapons[slot] != null && Weapons[slot].weaponSocket != null)
        {
            Transform socket = Weapons[slot].weaponSocket;
            socket.position = bulletOuter.position;
            socket.rotation = bulletOuter.rotation;
        }
    }

    /// <summary>Arms or disarms the weapons; disarming stops any fire.</summary>
    protected void SetWeaponEnableState(bool enable)
    {
        weaponsEnabled = enable;
        if (!enable)
        {
            CeaseFireWeapon();
        }
    }

    /// <summary>Fires every mounted weapon while the weapons are armed and the mecha may shoot.</summary>
    protected virtual void LaunchWeapon()
    {
        if (weaponController == null || !weaponsEnabled || !bShoot || bPendingKill || Weapons == null)
        {
            return;
        }
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i] != null && Weapons[i].weaponID != 0)
            {
                OnWeaponLaunch(i);
            }
        }
    }

    /// <summary>Fires the weapon of one slot.</summary>
    protected virtual void OnWeaponLaunch(int idx)
    {
        if (weaponController != null)
        {
            weaponController.LaunchWeapon(idx);
        }
    }

    protected void CeaseFireWeapon()
    {
        if (weaponController == null || Weapons == null)
        {
            return;
        }
        for (int i = 0; i < Weapons.Length; i++)
        {
            weaponController.CeaseFireWeapon(i);
        }
    }

    /// <summary>Stops every weapon and disarms the slots (the boss's states arm them again).</summary>
    protected void ResetWeapon()
    {
        CeaseFireWeapon();
        if (Weapons == null)
        {
            return;
        }
        for (int i = 0; i < Weapons.Length; i++)
        {
            if (Weapons[i] != null)
            {
                Weapons[i].bEnable = false;
                if (Weapons[i].warningAnm != null)
                {
                    Weapons[i].warningAnm.RecyleAll();
                }
            }
        }
    }
    #endregion

    #region Move
    /// <summary>Sets this frame's MoveDelta; true when the mecha moves.</summary>
    protected virtual bool CalcMoveDelta()
    {
        return MoveDelta != Vector3.zero;
    }

    protected override void Update()
    {
        base.Update();
        if (bPendingKill)
        {
            return;
        }
        if (!CalcMoveDelta())
        {
            return;
        }
        if (ColliderArray != null && ColliderArray.Length > 0)
        {
            SweepCollider(0, ref MoveDelta, MoveSweepGroupMask, true);
        }
        CachedTM.localPosition += MoveDelta;
        if (ColliderArray != null)
        {
            SyncAllColliders();
        }
    }
    #endregion
}
