/*
 * Flies an effect from the player vehicle's energy bar to the oil-free button over lifeTime
 * seconds. It then plays "AngryBig" on whichever in-game buttons are active and hides itself.
 * Start caches the UI anchor, the button animations and the target's relative screen position,
 * then deactivates the object. Each later enable calls ResetData to restart the flight from the
 * bar. Tutorial and item-race modes keep the effect off.
 */
using UnityEngine;
using System.Collections;

public class EnergyAbsorb : MonoBehaviour
{
    #region custom anim properties
    /// <summary>
    /// Start point as a fraction of the screen size, recomputed on every reset.
    /// </summary>
    private Vector2 barRelPos;

    [HideInInspector]
    public float lifeTime = 0.5f;

    public AnimationCurve offsetXCurve;
    public AnimationCurve offsetYCurve;
    public AnimationCurve lerpCurve;
    #endregion

    #region common anim properties
    /// <summary>
    /// End point as a fraction of the screen size, taken once in Start from the oil-free button
    /// through the UI camera.
    /// </summary>
    private Vector2 desRelPos;
    private UIAnchor thisAnchor;
    /// <summary>
    /// Time at which the flight ends; ResetData sets it to now plus lifeTime.
    /// </summary>
    private float lastTime;
    private Animation oilFreeAnim;
    private Animation BreadBigAnim;
    private Animation TransformAnim;
    #endregion
    public GameObject effectLine;

    private Transform enerbarTrans;
    /// <summary>
    /// OnEnable runs before Start on the first activation, when the anchor and animations are not
    /// cached yet, so this flag skips that first reset.
    /// </summary>
    private bool beFirstEnable = true;
    Camera curCamera;

    // --------------- private properties ------------------
    private Transform EnergybarTrans
    {
        get
        {
            // Looked up lazily and cached; if the vehicle has neither energy bar, it stays null
            // and is looked up again on the next access.
            if (enerbarTrans == null)
            {
                if (ssPlayerVehicle.Instance.energyBar != null)
                {
                    enerbarTrans = ssPlayerVehicle.Instance.energyBar.barPos;
                }else 
                    if (ssPlayerVehicle.Instance.energyBarTCar != null)
                {
                    enerbarTrans = ssPlayerVehicle.Instance.energyBarTCar.barPos;
                }
            }
            return enerbarTrans;
        }
    }
    // --------------- public methods ----------------------
    void Start()
    {
        if (ssGame.bTutorial)
            return;

        if (irItemRaceManager.Instance)
            return;

        // original components
        thisAnchor = this.gameObject.GetComponent<UIAnchor>();

        if (ssGame.UICamera == null)
        {
            return;
        }

        thisAnchor.uiCamera = ssGame.UICamera;

        GameObject parent = MenuComponent<MenuInGame>.Instance.mOilFreeBtn;
        oilFreeAnim = parent.GetComponent<Animation>();

        Vector3 targetPos = parent.transform.position;
        Vector3 toScreenPos = thisAnchor.uiCamera.WorldToScreenPoint(targetPos);
        // Dividing by the screen size turns pixels into the same 0..1 units as the anchor's
        // relativeOffset, which Update drives.
        desRelPos = new Vector2(toScreenPos.x / Screen.width, toScreenPos.y / Screen.height);

        parent = MenuComponent<MenuInGame>.Instance.mEnergyBreadTransBtn;
        BreadBigAnim = parent.GetComponent<Animation>();

        parent = MenuComponent<MenuInGame>.Instance.mTransformBtn;
        if (parent)
            TransformAnim = parent.GetComponent<Animation>();

        ResetData();
        beFirstEnable = false;
        this.gameObject.SetActiveRecursively(false);
    }

    void OnEnable()
    {
        if (ssGame.bTutorial)
        {
            this.gameObject.SetActiveRecursively(false);
            return;
        }

        if (irItemRaceManager.Instance)
        {
            this.gameObject.SetActiveRecursively(false);
            return;
        }

        if (!beFirstEnable)
            ResetData();
    }

    void Update()
    {
        if (irItemRaceManager.Instance)
            return;

        if (ssGame.bTutorial)
        {
            this.gameObject.SetActiveRecursively(false);
            return;
        }

        if (Time.time < lastTime)
        {
            // This equals the time elapsed since ResetData: with lifeTime 0.5 and a reset at 10.0,
            // lastTime is 10.5, so at 10.2 the curves are sampled at 0.2.
            float lerpTime = Time.time - lastTime + lifeTime;
            float offX = offsetXCurve.Evaluate(lerpTime);
            float offY = offsetYCurve.Evaluate(lerpTime);
            float lerp = lerpCurve.Evaluate(lerpTime);

            // A curve-weighted blend from bar to button, with curve-driven x and y offsets added
            // on top.
            thisAnchor.relativeOffset = Vector2.Lerp(barRelPos, desRelPos, lerp);
            thisAnchor.relativeOffset += new Vector2(offX, offY);
        }
        else
        {
            if (BreadBigAnim && BreadBigAnim.gameObject.active)
                BreadBigAnim.Play("AngryBig");

            if (oilFreeAnim && oilFreeAnim.gameObject.active)
                oilFreeAnim.Play("AngryBig");

            if (TransformAnim && TransformAnim.gameObject.active)
                TransformAnim.Play("AngryBig");

            this.gameObject.SetActiveRecursively(false);
        }
    }

    private void ResetData()
    {
        // Without the anchor and both required animations (Start returned early), no reset happens
        // and lastTime keeps its old value.
        if (thisAnchor && oilFreeAnim && BreadBigAnim)
        {
            thisAnchor.relativeOffset = new Vector2(0.5f, 0.5f);
            lastTime = Time.time + lifeTime;

            curCamera = ssGameWorld.Instance.CurCamera;
            if (curCamera)
            {
                Vector3 screenPos;
                if (EnergybarTrans)
                {
                    // The bar is projected with the game world camera, while the target position
                    // came from the UI camera.
                    screenPos = curCamera.WorldToScreenPoint(EnergybarTrans.position);
                }
                else
                {
                    screenPos = Vector3.one / 2;
                }
                barRelPos = new Vector2(screenPos.x / Screen.width, screenPos.y / Screen.height);

                // Deactivating the line and reactivating it shortly after restarts its effect for
                // this flight.
                StartCoroutine(DelayActiveLine(0.05f));

                oilFreeAnim.transform.localScale = Vector3.one;
                BreadBigAnim.transform.localScale = Vector3.one;

                if (TransformAnim)
                    TransformAnim.transform.localScale = Vector3.one;
            }
        }
    }

    IEnumerator DelayActiveLine(float delay = 0)
    {
        effectLine.SetActiveRecursively(false);
        yield return new WaitForSeconds(delay);
        effectLine.SetActiveRecursively(true);
    }
}
