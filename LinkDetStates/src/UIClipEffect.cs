/*
 * Hides an effect object once it crosses the horizontal edges of the nearest clipping UIPanel
 * above it. Init finds that panel, and Update checks visibility every frame.
 */
using UnityEngine;

public class UIClipEffect : MonoBehaviour
{
    protected UIPanel ParentClipPanel;
    public GameObject EffectObj;
    public float EffectWidth = 100.0f;
    public bool m_IsStatedShow = true;

    protected void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Looks at no more than five ancestors, starting from the parent, and keeps the first UIPanel
    /// found; it stops early at the top of the hierarchy. Once a panel is found, later calls do
    /// nothing.
    /// </summary>
    protected void Init()
    {
        if (ParentClipPanel == null)
        {
            int i = 5;
            for (Transform TmpTranPa = transform.parent; TmpTranPa && i > 0; --i)
            {
                if (ParentClipPanel == null)
                {
                    ParentClipPanel = TmpTranPa.GetComponent<UIPanel>();
                }

                if (ParentClipPanel)
                {
                    break;
                }
                else
                {
                    if (TmpTranPa != TmpTranPa.parent)
                    {
                        TmpTranPa = TmpTranPa.parent;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
    }

    protected virtual void Update()
    {
        Init();

        if (EffectObj && ParentClipPanel)
        {
            // The effect's position is taken in the panel's local space, where clipRange x is the
            // clip centre and z its width.
            Vector3 TmpPos = ParentClipPanel.transform.InverseTransformPoint(EffectObj.transform.position);
            // Visible only when the effect's x plus or minus EffectWidth lies inside the clip:
            // with centre 0, width 400 and EffectWidth 100, the local x must fall strictly between
            // -100 and 100.
            bool BVisable = ((ParentClipPanel.clipRange.x - ParentClipPanel.clipRange.z / 2.0f) < 
                (TmpPos.x - EffectWidth) && (ParentClipPanel.clipRange.x + ParentClipPanel.clipRange.z / 2.0f) > (TmpPos.x + EffectWidth));

            // When m_IsStatedShow is false the active state is left as it is; the active state is
            // set only when it differs from the new visibility.
            if (EffectObj.active != BVisable && m_IsStatedShow)
            {
                EffectObj.SetActiveRecursively(BVisable);
            }
        }
    }
}
