/*
 * Spins this object each frame by pitch, yaw and roll degrees per second, or by random per-axis
 * rates within plus or minus those values.
 */
using UnityEngine;

public class Rotater : MonoBehaviour
{
  public bool random;
  public float roll;
  public float pitch;
  public float yaw = 1f;

  private void Update()
  {
    Vector3 eulers = !this.random ? new Vector3(this.pitch, this.yaw, this.roll) : new Vector3(Random.Range(-this.pitch, this.pitch), Random.Range(-this.yaw, this.yaw), Random.Range(-this.roll, this.roll));
    Quaternion quaternion = Quaternion.Euler(eulers * Time.deltaTime);
    // Multiplying on the right applies the spin in local space.
    this.transform.rotation = this.transform.rotation * quaternion;
  }
}
