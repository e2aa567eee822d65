/*
 * Resets pooled label effects: a BufferSpriteAnim is reset and wins, otherwise a LabelScoreAnim
 * is; base PoolReset is not called.
 */
using UnityEngine;

public class ssUILablePool : ssObjectPool
{
    protected override void Reset(GameObject obj)
    {
        BufferSpriteAnim anim = obj.GetComponent<BufferSpriteAnim>();
        if (anim)
        {
            anim.Reset();
            return;
        }
		
		LabelScoreAnim tempLabelScoreAnim = obj.GetComponent<LabelScoreAnim>();
        if (tempLabelScoreAnim)
        {
            tempLabelScoreAnim.Reset();
            return;
        }
    }
}
