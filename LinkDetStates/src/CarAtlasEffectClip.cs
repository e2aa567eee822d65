/*
 * Shows a car-atlas item's effect object only for cars the player lacks whose chip progress is
 * full, and only while the effect lies inside the parent clip panel's visible band.
 */
using UnityEngine;

public class CarAtlasEffectClip : UIClipEffect
{
    public float EffectHeight = 40;

    #region Unity Interface

    void Update()
    {
        dwItemCarAtlas item = transform.gameObject.transform.GetComponent<dwItemCarAtlas>();
        if( null != item && false == item.m_bHaveThisCar )
        {
            Init();
            if( EffectObj && ParentClipPanel )
            {
                Vector3 effectCenter = ParentClipPanel.transform.InverseTransformPoint(EffectObj.transform.position);
                // clipRange.y is the band centre and w its height; with y 0, w 400 and
                // EffectHeight 40, the effect centre must lie strictly between -160 and 160.
                bool show = ( ParentClipPanel.clipRange.y - ParentClipPanel.clipRange.w / 2f ) < ( effectCenter.y - EffectHeight )
                            && ( ParentClipPanel.clipRange.y + ParentClipPanel.clipRange.w / 2f ) > ( effectCenter.y + EffectHeight );

                show &= item.m_CarChipProgress.fillAmount >= 1.0f;

                // Toggles only on a change of state, and only while m_IsStatedShow is set.
                if( EffectObj.active != show && m_IsStatedShow )
                {
                    EffectObj.SetActiveRecursively( show );
                }
            }
        }
    }

    #endregion
}
