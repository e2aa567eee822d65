using UnityEngine;

/// <summary>
/// A main camera rig: it rides along with the player's car, keeping the offset it had from the car
/// when it first found it (sideways it follows with some lag), and pulls its "Camera" child back
/// while a boost booms the camera. The game world keeps one rig per view; Instance is the rig in use.
/// </summary>
public class ssMainCamera : MonoBehaviour
{
    public ssPlayerVehicle player;
    public ssBufferMgr playerBuffer;

    /// <summary>How far back the camera goes per unit of boost acceleration.</summary>
    public float BoomDistance = 3f;
    /// <summary>Share of the remaining gap closed per second (sideways follow and boom).</summary>
    public float FollowSharpness = 5f;
    /// <summary>Share of the car's sideways position the rig follows.</summary>
    public float SideFollow = 0.5f;

    private bool hasOffset;
    private Vector3 offset;
    private float boomTarget;
    private float boomCurrent;
    private Transform cameraTrans;
    private Vector3 cameraRestLocalPos;

    private bool changingRelayCar;
    private float relayVelocityZ;

    public static ssMainCamera Instance
    {
        get { return ssGameWorld.Instance != null ? ssGameWorld.Instance.MainCamera : null; }
    }

    private void Start()
    {
        cameraTrans = transform.Find("Camera");
        if (cameraTrans != null)
        {
            cameraRestLocalPos = cameraTrans.localPosition;
        }
    }

    /// <summary>
    /// A boost starts (start = true) or ends: the camera moves back by accel * BoomDistance, or
    /// forward again by the same amount.
    /// </summary>
    public void Boom(float accel, bool start)
    {
        boomTarget += (start ? 1f : -1f) * accel * BoomDistance;
        if (boomTarget < 0f)
        {
            boomTarget = 0f;
        }
    }

    /// <summary>
    /// In a relay the car is swapped: the rig goes on at the old car's speed until the new car
    /// catches up with it.
    /// </summary>
    public void EnterChangingRelayCarState(float velocityZ)
    {
        changingRelayCar = true;
        relayVelocityZ = velocityZ;
    }

    private void LateUpdate()
    {
        if (player == null)
        {
            return;
        }
        Vector3 carPos = player.CachedTM.position;
        if (!hasOffset)
        {
            offset = transform.position - carPos;
            hasOffset = true;
        }

        float dt = Time.deltaTime;
        float follow = Mathf.Clamp01(FollowSharpness * dt);
        Vector3 pos = transform.position;
        Vector3 wanted = carPos + offset;
        wanted.x = offset.x + carPos.x * SideFollow;

        if (changingRelayCar)
        {
            pos.z += relayVelocityZ * dt;
            if (pos.z <= wanted.z)
            {
                changingRelayCar = false;
            }
        }
        if (!changingRelayCar)
        {
            pos.z = wanted.z;
        }
        pos.x = Mathf.Lerp(pos.x, wanted.x, follow);
        pos.y = wanted.y;
        transform.position = pos;

        boomCurrent = Mathf.Lerp(boomCurrent, boomTarget, follow);
        if (cameraTrans != null)
        {
            cameraTrans.localPosition = cameraRestLocalPos + new Vector3(0f, 0f, -boomCurrent);
        }
    }
}
