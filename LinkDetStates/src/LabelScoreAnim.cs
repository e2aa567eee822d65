using UnityEngine;

/// <summary>
/// Base of the floating score labels: from Reset on, the label scales by scaleStrength for
/// lifeTime seconds and then goes back to its pool.
/// </summary>
public class LabelScoreAnim : MonoBehaviour
{
    public AnimationCurve scaleStrength;
    public float lifeTime = 1f;

    protected UILabel label;
    protected Transform labelTrans;
    protected Vector3 originalScale = Vector3.one;
    protected float lastTime;

    protected virtual void Awake()
    {
        label = GetComponent<UILabel>();
        labelTrans = transform;
        originalScale = labelTrans.localScale;
        lastTime = Time.time;
    }

    /// <summary>
    /// Starts the animation again (the label was taken from its pool).
    /// </summary>
    public void Reset()
    {
        lastTime = Time.time;
        if (labelTrans != null)
        {
            labelTrans.localScale = originalScale;
        }
    }

    protected virtual void Update()
    {
        float elapsed = Time.time - lastTime;
        if (elapsed < lifeTime)
        {
            if (scaleStrength != null && scaleStrength.length > 0)
            {
                float scale = scaleStrength.Evaluate(elapsed);
                labelTrans.localScale = originalScale * scale;
            }
            return;
        }
        ssObjectPool pool = GetComponent<ssObjectPool>();
        if (pool != null)
        {
            pool.Recycle(-1f, false);
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
