/*
 * Gives a bullet a fall, a slowdown and a landing step. Update builds the downward speed and
 * per-axis drag that BulletBase.GetSpeed applies. OnHitGround hides the body, attaches a stuck
 * piece and plays the visual's landing animation, and OnRecycle undoes both. OnEnable resets
 * gravity and drag for each flight.
 */
using UnityEngine;
using Protocol;

public class BulletMine : MonoBehaviour {
    public ssObjectPool Stick;
    [HideInInspector]
    public float GravitySpeed;
    public float AccelGravity;
    public bool HideBase = true;
    public Vector3 SpeedDecline = Vector3.one;
    /// <summary>
    /// Starts at one on each axis and grows by SpeedDecline per second; GetSpeed takes it off each
    /// axis's magnitude.
    /// </summary>
    [HideInInspector]
    public Vector3 DeclinedSpeed = Vector3.one;

    private BulletBase bulletBase;
    private GameObject StickInst;
    void Start () {
        bulletBase = GetComponent<BulletBase>();
    }

    private void OnEnable()
    {
        DeclinedSpeed = Vector3.one;
        GravitySpeed = 0;
    }
	
	private void Update () {
        DeclinedSpeed += SpeedDecline * Time.deltaTime;
        // AccelGravity is tuned per frame at the game's 30 fps; scaled by the frame time, the
        // fall does not depend on frame rate.
        GravitySpeed -= AccelGravity * Time.deltaTime * 30f;
	}

    /// <summary>
    /// Switches every Renderer under the bullet, the visual child included, without deactivating
    /// any object.
    /// </summary>
    void SetVisible(bool bVisible)
    {
        Renderer[] renders = GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renders)
        {
            if (render)
            {
                render.enabled = bVisible;
            }
        }
    }

    public void OnHitGround()
    {
        if (HideBase)
        {
            SetVisible(false);
        }

        if (Stick)
        {
            StickInst = Stick.Alloc(transform.position, Quaternion.identity);

            // Parented so it follows the bullet; OnRecycle detaches it before handing it back to
            // its pool.
            StickInst.transform.parent = bulletBase.transform;

        }

        if (bulletBase.BulletShow)
        {
            Animation anim = bulletBase.BulletShow.GetComponentInChildren<Animation>();
            if (anim)
            {
                anim.Play("OnHitGround");
            }
        }
    }

    public void OnRecycle()
    {
        if (StickInst)
        {
            StickInst.transform.parent = null;
            StickInst.GetComponent<ssObjectPool>().Recycle();
            StickInst = null;
        }

        if (HideBase)
        {
            SetVisible(true);
        }
    }
}
