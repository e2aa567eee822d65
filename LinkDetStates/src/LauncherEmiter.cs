/*
 * Spawns and manages pooled visual effects for the LauncherBase on the same object: gather
 * effects, muzzle effects and shell effects at configured emit points, plus torque objects that
 * spin after each shot. Shoot picks the current emit transform, gives the matching torque object a
 * spin and spawns muzzle effects. SwitchEmiter advances the round-robin emit indices. Each effect
 * kind is stored per emit slot in arrays sized in Awake. Gather, shell and looping muzzle effects
 * are allocated only into empty slots, and the Clear methods detach, recycle and empty those
 * slots. Update decays the torque spins and keeps shell effects present while the launcher state
 * calls for them.
 */
using System;
using UnityEngine;

public class LauncherEmiter : MonoBehaviour
{
  public Transform[] BulletOuter;
  public Transform[] EffectOuter;
  public ssObjectPool MuzzleEffect;
  public ssObjectPool GatherEffect;
  public Vector3 TorqueSpeedAxis;
  public GameObject[] TorqueObject;
  public ssObjectPool Shell;
  public Transform[] ShellOuter;
  public bool MuzzleLoop = true;
  public float MuzzleLifeTime = 2f;
  private Vector3[] torqueTemp;
  private float reloadTimeTemp;
  private int currentBulletOuter;
  private int currentEffectOuter;
  private GameObject[] generatedGatherEffect;
  private GameObject[] generatedShellEffect;
  private GameObject[] generatedMuzzleEffect;
  private LauncherBase launcher;

  private void Awake()
  {
    this.launcher = this.GetComponent<LauncherBase>();
    // Each array has at least one slot, so the case with no emit points (index -1 mapped to slot
    // 0) still has a place to store its effect. Gather and muzzle slots line up one to one with
    // EffectOuter.
    this.generatedGatherEffect = this.EffectOuter.Length <= 0 ? new GameObject[1] : new GameObject[this.EffectOuter.Length];
    this.generatedShellEffect = this.ShellOuter.Length > 0 ? new GameObject[this.ShellOuter.Length] : new GameObject[1];
    this.generatedMuzzleEffect = this.EffectOuter.Length <= 0 ? new GameObject[1] : new GameObject[this.EffectOuter.Length];
    // Each torque object has its own angular velocity in degrees per second. Shoot sets it and
    // Update decays it.
    this.torqueTemp = new Vector3[this.TorqueObject.Length];
    ssUtil.CheckAutoRecycle(this.MuzzleEffect);
    ssUtil.CheckAutoRecycle(this.GatherEffect);
    ssUtil.CheckAutoRecycle(this.Shell);
  }

  public void Gather(bool allEmiter)
  {
    // Nothing spawns while the launcher is hidden or when no gather pool is assigned.
    if (!this.launcher.LauncherVisible || !(bool) this.GatherEffect)
      return;
    if (this.EffectOuter.Length > 0)
    {
      if (allEmiter)
      {
        for (int index = 0; index < this.EffectOuter.Length; ++index)
          this.GatherAtEmiter(index);
      }
      else
      {
        if (this.currentEffectOuter >= this.EffectOuter.Length)
          return;
        this.GatherAtEmiter(this.currentEffectOuter);
      }
    }
    else
      this.GatherAtEmiter(-1);
  }

  private void GatherAtEmiter(int nIndex)
  {
    Transform emitPoint = null;
    if (nIndex == -1)
    {
      emitPoint = this.transform;
      nIndex = 0;
    }
    else
      emitPoint = this.EffectOuter[nIndex].transform;
    // A slot that already holds an effect is left as it is, so repeated Gather calls never stack
    // effects. The slot is freed only by ClearGather.
    if (!(this.generatedGatherEffect[nIndex] == null))
      return;
    this.generatedGatherEffect[nIndex] = this.GatherEffect.Alloc(emitPoint.position, emitPoint.rotation, -1f);
    // The effect is parented to the emit point so it follows that point as the launcher moves.
    this.generatedGatherEffect[nIndex].transform.parent = emitPoint;
  }

  public void ClearGather()
  {
    for (int index = 0; index < this.generatedGatherEffect.Length; ++index)
    {
      if (this.generatedGatherEffect != null && (bool) this.generatedGatherEffect[index])
      {
        // The effect is unparented before it returns to its pool, so it no longer follows the emit
        // point.
        this.generatedGatherEffect[index].transform.parent = null;
        this.generatedGatherEffect[index].GetComponent<ssObjectPool>().Recycle(-1f, false);
        this.generatedGatherEffect[index] = null;
      }
    }
  }

  private void Update()
  {
    if (!this.launcher.LauncherVisible)
      return;
    for (int index = 0; index < this.TorqueObject.Length; ++index)
    {
      if ((bool) this.TorqueObject[index])
      {
        // The rotation this frame is the current rate times the frame time. The Lerp then pulls
        // the rate toward zero by a deltaTime fraction. For example, at a rate of (0,720,0) and a
        // frame of 0.0167 s, the object turns 12 degrees and the rate drops to about 708.
        Quaternion spin = Quaternion.Euler(this.torqueTemp[index] * Time.deltaTime);
        this.TorqueObject[index].transform.localRotation *= spin;
        this.torqueTemp[index] = Vector3.Lerp(this.torqueTemp[index], Vector3.zero, Time.deltaTime);
      }
    }
    // Because && binds tighter than ||, shells are generated in SHOOTING in every case and in
    // FIRERATE only when no gather pool is assigned. Every other state recycles them.
    if (this.launcher.State == LauncherState.LAUNCHER_STATE_SHOOTING || this.launcher.State == LauncherState.LAUNCHER_STATE_FIRERATE && this.GatherEffect == null)
      this.GenerateShell();
    else
      this.ClearShell();
  }

  public Transform GetCurBulletOuterTrans()
  {
    // Falls back to this object's own transform when no bullet outers are set. SwitchEmiter keeps
    // currentBulletOuter inside the array.
    Transform outer = this.transform;
    if (this.BulletOuter.Length > 0)
      outer = this.BulletOuter[this.currentBulletOuter].transform;
    return outer;
  }

  public void SwitchEmiter()
  {
    // The two indices wrap independently. With 2 bullet outers and 3 effect outers, both return to
    // 0 after 6 switches. With an empty array, the index stays at 0.
    ++this.currentBulletOuter;
    if (this.currentBulletOuter >= this.BulletOuter.Length)
      this.currentBulletOuter = 0;
    ++this.currentEffectOuter;
    if (this.currentEffectOuter < this.EffectOuter.Length)
      return;
    this.currentEffectOuter = 0;
  }

  public void ClearShell()
  {
    // Only slots that hold an effect are recycled, so calling this every frame from Update is
    // cheap once all slots are empty.
    for (int index = 0; index < this.ShellOuter.Length; ++index)
    {
      if ((bool) this.Shell && this.generatedShellEffect[index] != null)
      {
        this.generatedShellEffect[index].transform.parent = null;
        this.generatedShellEffect[index].GetComponent<ssObjectPool>().Recycle(-1f, false);
        this.generatedShellEffect[index] = null;
      }
    }
  }

  private void GenerateShell()
  {
    if (!this.Shell || this.ShellOuter.Length <= 0)
      return;
    for (int index = 0; index < this.ShellOuter.Length; ++index)
    {
      // Only empty slots are filled, so the per-frame call from Update allocates at most once per
      // shell outer.
      if (this.generatedShellEffect[index] == null)
      {
        Transform shellOuter = this.ShellOuter[index];
        this.generatedShellEffect[index] = this.Shell.Alloc(shellOuter.position, shellOuter.rotation, -1f);
        this.generatedShellEffect[index].transform.parent = shellOuter;
      }
    }
  }

  public void Muzzle(bool allEmiter)
  {
    if (!this.launcher.LauncherVisible || !(bool) this.MuzzleEffect)
      return;
    if (this.EffectOuter.Length > 0)
    {
      if (allEmiter)
      {
        for (int index = 0; index < this.EffectOuter.Length; ++index)
          this.MuzzleAtEmiter(index);
      }
      else
      {
        if (this.currentEffectOuter >= this.EffectOuter.Length)
          return;
        this.MuzzleAtEmiter(this.currentEffectOuter);
      }
    }
    else
      this.MuzzleAtEmiter(-1);
  }

  private void MuzzleAtEmiter(int nIndex)
  {
    Transform emitPoint = null;
    if (nIndex == -1)
    {
      emitPoint = this.transform;
      nIndex = 0;
    }
    else
      emitPoint = this.EffectOuter[nIndex].transform;
    // A looping muzzle effect is allocated once per slot and kept until ClearMuzzle. A non-looping
    // one is allocated fresh on each call with MuzzleLifeTime, and it replaces the reference
    // already in the slot.
    if (this.MuzzleLoop)
    {
      if (this.generatedMuzzleEffect[nIndex] == null)
      {
        this.generatedMuzzleEffect[nIndex] = this.MuzzleEffect.Alloc();
        this.generatedMuzzleEffect[nIndex].transform.position = emitPoint.position;
        this.generatedMuzzleEffect[nIndex].transform.rotation = emitPoint.rotation;
      }
    }
    else
      this.generatedMuzzleEffect[nIndex] = this.MuzzleEffect.Alloc(emitPoint.position, emitPoint.rotation, this.MuzzleLifeTime);
    // Both branches parent the effect to the emit point, so looping muzzles follow it too.
    this.generatedMuzzleEffect[nIndex].transform.parent = emitPoint;
  }

  public void ClearMuzzle()
  {
    for (int index = 0; index < this.generatedMuzzleEffect.Length; ++index)
    {
      if (this.generatedMuzzleEffect != null && (bool) this.generatedMuzzleEffect[index])
      {
        this.generatedMuzzleEffect[index].transform.parent = null;
        this.generatedMuzzleEffect[index].GetComponent<ssObjectPool>().Recycle(-1f, false);
        this.generatedMuzzleEffect[index] = null;
      }
    }
  }

  private void GenerateMuzzleEffect()
  {
    if (!this.launcher.LauncherVisible)
      return;
    // HoldBulet fires muzzles at every emitter. Otherwise every emitter is used only when the
    // launcher reports more than one bullet, and just the current emitter is used when it reports
    // one.
    if (this.launcher.HoldBulet)
      this.Muzzle(true);
    else
      this.Muzzle(this.launcher.GetNumBullet() > 1);
  }

  public Transform Shoot()
  {
    // currentEffectOuter also indexes TorqueObject, so torque object i spins when effect outer i
    // fires.
    if (this.torqueTemp != null && this.torqueTemp.Length > this.currentEffectOuter)
      this.torqueTemp[this.currentEffectOuter] = this.TorqueSpeedAxis;
    Transform bulletOuter = this.GetCurBulletOuterTrans();
    // A valid effect outer overrides the bullet outer, and the returned transform is where the
    // caller's shot originates.
    if (this.currentEffectOuter < this.EffectOuter.Length)
      bulletOuter = this.EffectOuter[this.currentEffectOuter];
    this.GenerateMuzzleEffect();
    return bulletOuter;
  }
}
