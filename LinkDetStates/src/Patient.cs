/*
 * Applies timed damage over time to the dfMecha on this object. SetSickData stores the data and
 * owner, sets the expiry to Time.time plus _LifeTime, and spawns the data's effect prefab as a
 * child. Update damages until the expiry time and then clears. Disabling the object also clears.
 */
using UnityEngine;

public class Patient : MonoBehaviour
{
  public GameObject owner;
  [HideInInspector]
  public DamageType bType;
  private SickData sickData;
  private GameObject sickEffect;
  private dfMecha mecha;
  private float destroyTime = -1f;

  private void Awake()
  {
    this.mecha = this.gameObject.GetComponent<dfMecha>();
  }

  private void OnDisable()
  {
    this.ClearSickEffect();
  }

  public void SetSickData(SickData sickDataCopy, GameObject ownerCopy)
  {
    // While an effect instance exists, new sick data is ignored, so an active sickness is neither
    // refreshed nor replaced.
    if (this.sickEffect != null)
      return;
    if (this.sickData != null && this.sickData.SickEffect != sickDataCopy.SickEffect)
      this.ClearSickEffect();
    this.owner = ownerCopy;
    this.sickData = sickDataCopy;
    this.destroyTime = Time.time + this.sickData._LifeTime;
    if (!this.sickData.SickEffect || !(this.sickEffect == null))
      return;
    this.sickEffect = Object.Instantiate((Object) this.sickData.SickEffect, this.transform.position, this.transform.rotation) as GameObject;
    this.sickEffect.transform.name = "sickEffect";
    this.sickEffect.transform.parent = this.transform;
  }

  private void Update()
  {
    if (this.sickData == null)
      return;
    if (Time.time > this.destroyTime)
      this.ClearSickEffect();
    else
    {
      if (!this.mecha)
        return;
      // Scaling by deltaTime makes HPSick a per-second rate. HPSick 10 over a 0.02 s frame deals
      // 0.2.
      this.mecha.ApplyDamage(this.sickData.HPSick * Time.deltaTime, this.owner, this.owner, this.bType);
    }
  }

  private void ClearSickEffect()
  {
    // sickData is reset here only when an effect instance exists.
    if (!this.sickEffect)
      return;
    Object.Destroy(this.sickEffect);
    this.sickEffect = null;
    this.sickData = null;
  }
}
