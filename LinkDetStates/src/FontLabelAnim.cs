/*
 * Animates a pooled label over lifeTime seconds, scaling it and moving its UI anchor along curves,
 * then returns it to its object pool. The timing fields and scale curve come from LabelScoreAnim.
 */
using UnityEngine;

public class FontLabelAnim : LabelScoreAnim
{
    private Vector2 startOffset = new Vector2(0, 0);
    private Vector2 endOffset = new Vector2(1, 1);

    public AnimationCurve offsetX;
    public AnimationCurve offsetY;
    public AnimationCurve lerpValue;

    public Vector2 StartOffset
    {
        get { return startOffset; }
        set { startOffset = value; }
    }

    /// <summary>
    /// Typed as Vector3 over a Vector2 field, so setting it drops z and getting it returns z as 0.
    /// </summary>
    public Vector3 EndOffset
    {
        get { return endOffset; }
        set { endOffset = value; }

    }
    UIAnchor thisAnchor;
    protected override void Awake()
    {
        base.Awake();
        thisAnchor = this.gameObject.GetComponent<UIAnchor>();
    }

    protected override void Update()
    {
        if (Time.time < lastTime + lifeTime)
        {
            // Elapsed seconds since lastTime; this one value samples all four curves.
            float lerpTime = Time.time - lastTime;
            float scale = this.scaleStrength.Evaluate(lerpTime);
            float pos_x = this.offsetX.Evaluate(lerpTime);
            float pos_y = this.offsetY.Evaluate(lerpTime);
            float alpha = this.lerpValue.Evaluate(lerpTime);

            labelTrans.localScale = Vector3.Scale(new Vector3(scale, scale, scale), originalScale);
            thisAnchor.relativeOffset = Vector2.Lerp(startOffset, endOffset, alpha);
            thisAnchor.relativeOffset += new Vector2(pos_x, pos_y);
        }
        else
        {
            transform.GetComponent<ssObjectPool>().Recycle(-1, false);
        }
    }
}
