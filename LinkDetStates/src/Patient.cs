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
    // While an effect is active, new sickness is ignored rather than refreshed; a sickness without
    // an effect can be replaced and its timer reset.
    if ((Object) this.sickEffect != (Object) null)
      return;
    if (this.sickData != null && (Object) this.sickData.SickEffect != (Object) sickDataCopy.SickEffect)
      this.ClearSickEffect();
    this.owner = ownerCopy;
    this.sickData = sickDataCopy;
    this.destroyTime = Time.time + this.sickData._LifeTime;
    if (!(bool) ((Object) this.sickData.SickEffect) || !((Object) this.sickEffect == (Object) null))
      return;
    this.sickEffect = Object.Instantiate((Object) this.sickData.SickEffect, this.transform.position, this.transform.rotation) as GameObject;
    this.sickEffect.transform.name = "sickEffect";
    this.sickEffect.transform.parent = this.transform;
  }

  private void Update()
  {
    if (this.sickData == null)
      return;
    if ((double) Time.time > (double) this.destroyTime)
      this.ClearSickEffect();
    else
    {
      if (!(bool) ((Object) this.mecha))
        return;
      // HPSick is damage per second, scaled by frame time.
      this.mecha.ApplyDamage(this.sickData.HPSick * Time.deltaTime, this.owner, this.owner, this.bType);
    }
  }

  private void ClearSickEffect()
  {
    // Returns before clearing sickData when there is no effect, so effectless sickness keeps
    // ticking damage even after expiry.
    if (!(bool) ((Object) this.sickEffect))
      return;
    Object.Destroy((Object) this.sickEffect);
    this.sickEffect = (GameObject) null;
    this.sickData = (SickData) null;
  }
}
