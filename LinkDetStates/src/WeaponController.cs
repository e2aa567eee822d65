using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapons (launchers) mounted on one owner (car, mecha, boss, garage model) by slot: adds
/// them from their prefab and level, shows and hides them, fires and stops them, and passes the
/// owner's speed and the collision groups their bullets use.
/// </summary>
public class WeaponController
{
    /// <summary>
    /// Resources folder of the weapon prefabs, named by weapon id.
    /// </summary>
    public const string WeaponPrefabPath = "Weapon/Weapon_";

    readonly GameObject mOwner;
    readonly Dictionary<int, LauncherBase> mSlots = new Dictionary<int, LauncherBase>();
    readonly List<LauncherBase> mWeaponLists = new List<LauncherBase>();
    bool mHasSourceGroup;
    CollisionBehaviour.EColliderGroup mSourceGroup;
    bool mHasTargetGroup;
    CollisionBehaviour.EColliderGroup mTargetGroup;

    public WeaponController(GameObject owner)
    {
        mOwner = owner;
    }

    /// <summary>
    /// The mounted launchers.
    /// </summary>
    public List<LauncherBase> WeaponLists
    {
        get { return mWeaponLists; }
    }

    public void AddWeapon(int slot, Protocol.WeaponParam param, Transform weaponSocket, Transform weaponShowSocket)
    {
        if (param != null)
        {
            AddWeapon(slot, param.dwWeaponID, param.dwWeaponLevel, weaponSocket, weaponShowSocket);
        }
    }

    /// <summary>
    /// Mounts weapon weaponID at level in slot (replacing what was there), hidden until shown.
    /// </summary>
    public void AddWeapon(int slot, uint weaponID, uint level, Transform weaponSocket, Transform weaponShowSocket)
    {
        DestroyWeapon(slot);
        if (weaponSocket == null)
        {
            return;
        }
        GameObject prefab = Resources.Load(WeaponPrefabPath + weaponID) as GameObject;
        if (prefab == null)
        {
            ssLogger.LogWarning("Weapon prefab not found: " + WeaponPrefabPath + weaponID);
            return;
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        LauncherBase launcher = go != null ? go.GetComponent<LauncherBase>() : null;
        if (launcher == null)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
            return;
        }
        launcher.Owner = mOwner;
        launcher.Init(weaponID, launcher.PrimaryType, launcher.damageType, weaponSocket, weaponShowSocket);
        if (ssPlayerProfile.Instance != null)
        {
            launcher.SetLauncherLevel(ssPlayerProfile.Instance.GetFlightModeWeaponLevel(weaponID, level));
        }
        if (mHasSourceGroup)
        {
            launcher.SourceGroupMask = mSourceGroup;
        }
        if (mHasTargetGroup)
        {
            launcher.MoveSweepGroupMask = mTargetGroup;
        }
        mSlots[slot] = launcher;
        mWeaponLists.Add(launcher);
    }

    public LauncherBase GetWeapon(int slot)
    {
        LauncherBase launcher;
        return mSlots.TryGetValue(slot, out launcher) ? launcher : null;
    }

    public void SetWeaponLevel(int slot, uint level)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null && ssPlayerProfile.Instance != null)
        {
            launcher.SetLauncherLevel(ssPlayerProfile.Instance.GetFlightModeWeaponLevel(launcher.dwWeaponID, level));
        }
    }

    /// <summary>
    /// A weapon shown in a menu (garage, arsenal) only plays its show without sounds and
    /// animation.
    /// </summary>
    public void SetLauncherUIMode(int slot, bool uiMode)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null)
        {
            launcher.UIMode = uiMode;
        }
    }

    public void ShowWeapon(int slot)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null)
        {
            launcher.Show();
        }
    }

    public void HideWeapon(int slot)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null)
        {
            launcher.Hide();
        }
    }

    /// <summary>
    /// The weapon has finished showing.
    /// </summary>
    public bool IsWeaponShowed(int slot)
    {
        LauncherBase launcher = GetWeapon(slot);
        return launcher != null && launcher.ShowComplete;
    }

    public void LaunchWeapon(int slot)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null)
        {
            launcher.SetLaunchCommand();
        }
    }

    public void CeaseFireWeapon(int slot)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null)
        {
            launcher.ClearLaunchCommand();
        }
    }

    /// <summary>
    /// Aims the weapon at a fixed point.
    /// </summary>
    public void SetWeaponTargetPos(int slot, Vector3 pos)
    {
        LauncherBase launcher = GetWeapon(slot);
        if (launcher != null)
        {
            launcher.TrackForceLockPos = pos;
            launcher.TrackForceLockPosSeted = true;
        }
    }

    public void SetOwnerSpeed(Vector3 speed)
    {
        for (int i = 0; i < mWeaponLists.Count; ++i)
        {
            mWeaponLists[i].SetOwnerSpeed(speed);
        }
    }

    /// <summary>
    /// The group the weapons' bullets belong to.
    /// </summary>
    public void SetSourceColliderGroup(CollisionBehaviour.EColliderGroup group)
    {
        mHasSourceGroup = true;
        mSourceGroup = group;
        for (int i = 0; i < mWeaponLists.Count; ++i)
        {
            mWeaponLists[i].SourceGroupMask = group;
        }
    }

    /// <summary>
    /// The groups the weapons' bullets hit.
    /// </summary>
    public void SetTargetColliderGroup(CollisionBehaviour.EColliderGroup group)
    {
        mHasTargetGroup = true;
        mTargetGroup = group;
        for (int i = 0; i < mWeaponLists.Count; ++i)
        {
            mWeaponLists[i].MoveSweepGroupMask = group;
        }
    }

    public void DestroyWeapon(int slot)
    {
        LauncherBase launcher;
        if (!mSlots.TryGetValue(slot, out launcher))
        {
            return;
        }
        mSlots.Remove(slot);
        mWeaponLists.Remove(launcher);
        if (launcher != null)
        {
            launcher.RecycleBulllets();
            Object.Destroy(launcher.gameObject);
        }
    }

    public void DestroyAllWeapon()
    {
        List<int> slots = new List<int>(mSlots.Keys);
        for (int i = 0; i < slots.Count; ++i)
        {
            DestroyWeapon(slots[i]);
        }
    }
}
