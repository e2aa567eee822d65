using UnityEngine;

/// <summary>
/// Marker of the laughing-taxi buffer: shows the friend's portrait above the taxi (TaxiTras) on
/// screen for lifeTime seconds, then goes back to its pool.
/// </summary>
public class TaxiSpriteAnim : MonoBehaviour
{
    public UITexture Portrait;
    public Texture DefaultPortrait;
    public float lifeTime = 3f;
    public Vector2 screenOffset = new Vector2(0f, 0.08f);

    private Transform mTaxiTrans;
    private UIAnchor mAnchor;
    private float mStartTime;

    public Transform TaxiTras
    {
        get { return mTaxiTrans; }
        set
        {
            mTaxiTrans = value;
            mStartTime = Time.time;
        }
    }

    void Awake()
    {
        mAnchor = GetComponent<UIAnchor>();
        if (mAnchor != null && ssGameWorld.Instance != null)
        {
            mAnchor.uiCamera = ssGameWorld.Instance.uiCamera;
        }
    }

    void OnEnable()
    {
        mStartTime = Time.time;
    }

    /// <summary>Shows the default face until the friend's portrait has been downloaded.</summary>
    public void SetDefaultPortrait()
    {
        if (Portrait != null && DefaultPortrait != null)
        {
            Portrait.mainTexture = DefaultPortrait;
        }
    }

    void LateUpdate()
    {
        if (Time.time > mStartTime + lifeTime)
        {
            ssObjectPool pool = GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle();
            }
            else
            {
                gameObject.SetActiveRecursively(false);
            }
            return;
        }
        if (mTaxiTrans == null || mAnchor == null || ssGameWorld.Instance == null || ssGameWorld.Instance.CurCamera == null)
        {
            return;
        }
        Vector3 screenPos = ssGameWorld.Instance.CurCamera.WorldToScreenPoint(mTaxiTrans.position);
        mAnchor.relativeOffset = new Vector2(screenPos.x / Screen.width + screenOffset.x, screenPos.y / Screen.height + screenOffset.y);
    }
}
