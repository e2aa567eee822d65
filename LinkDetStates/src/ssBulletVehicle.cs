using UnityEngine;

/// <summary>
/// The car caught by the anti-gravity beam: a copy of the caught NPC's mesh held at the robot's
/// hand, joined to it by a beam line until the throw, and blown up at the end of the skill.
/// </summary>
public class ssBulletVehicle : MonoBehaviour
{
    public GameObject linkedLine;
    public GameObject explosionEffect;
    public float explosionEffectLife = 2f;
    public Transform fakeShadow;

    private GameObject meshCopy;
    private Transform jetSocket;
    private Transform handSocket;

    /// <summary>
    /// Reset runs first so a reused car drops its previous mesh copy and sockets before taking new
    /// ones.
    /// </summary>
    public void Init(string carName, Transform meshWithAnimTrans, Vector3 position, Quaternion rotation, Vector3 shadowScale, Transform jetSocket, Transform handSocket)
    {
        Reset();
        gameObject.SetActive(true);
        name = carName;
        transform.position = position;
        transform.rotation = rotation;
        this.jetSocket = jetSocket;
        this.handSocket = handSocket;

        if (meshWithAnimTrans != null)
        {
            // Parenting keeps the copy's world pose, so its offset from this transform stays fixed
            // while LateUpdate moves the root to the hand.
            meshCopy = Instantiate(meshWithAnimTrans.gameObject, meshWithAnimTrans.position, meshWithAnimTrans.rotation) as GameObject;
            if (meshCopy != null)
            {
                meshCopy.transform.parent = transform;
                meshCopy.SetActive(true);
            }
        }
        if (fakeShadow != null)
        {
            fakeShadow.localScale = shadowScale;
            // A zero shadowScale hides the shadow.
            fakeShadow.gameObject.SetActive(shadowScale != Vector3.zero);
        }
        if (linkedLine != null)
        {
            linkedLine.SetActive(true);
        }
    }

    /// <summary>
    /// Keeps the car at the hand and stretches the beam from the jet socket to it.
    /// </summary>
    private void LateUpdate()
    {
        if (handSocket != null)
        {
            transform.position = handSocket.position;
        }
        if (linkedLine != null && linkedLine.activeSelf && jetSocket != null)
        {
            Vector3 from = jetSocket.position;
            Vector3 to = transform.position;
            Transform line = linkedLine.transform;
            // The midpoint plus a z-scale equal to the distance stretches the line end to end. For
            // example, a jet at (0,0,0) and a car at (0,0,4) give position (0,0,2) and scale.z 4.
            line.position = (from + to) * 0.5f;
            // When the ends are under 0.01 units apart the direction is too short to aim along, so
            // the previous rotation is kept.
            if ((to - from).sqrMagnitude > 0.0001f)
            {
                line.rotation = Quaternion.LookRotation(to - from);
            }
            Vector3 scale = line.localScale;
            scale.z = (to - from).magnitude;
            line.localScale = scale;
        }
    }

    public void HideLinkedLine()
    {
        if (linkedLine != null)
        {
            linkedLine.SetActive(false);
        }
    }

    public void Explosion()
    {
        if (explosionEffect != null)
        {
            // The effect is not parented, so it stays after the car is hidden and is destroyed
            // after explosionEffectLife seconds.
            GameObject effect = Instantiate(explosionEffect, transform.position, transform.rotation) as GameObject;
            if (effect != null)
            {
                Destroy(effect, explosionEffectLife);
            }
        }
        HideLinkedLine();
        if (meshCopy != null)
        {
            meshCopy.SetActive(false);
        }
        if (fakeShadow != null)
        {
            fakeShadow.gameObject.SetActive(false);
        }
    }

    public void Reset()
    {
        if (meshCopy != null)
        {
            ssUtil.SafeDestroy(meshCopy);
            meshCopy = null;
        }
        jetSocket = null;
        handSocket = null;
        HideLinkedLine();
        if (fakeShadow != null)
        {
            fakeShadow.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
