/*
 * Shows or hides the combo tip object according to a flag.
 */
using UnityEngine;

public class SearchDebrisCombo : MonoBehaviour
{
    public Transform ComboTip;
    // if bCombo
    public void Init(bool bCombo)
    {
        ssUtil.SetObjActive(ComboTip, bCombo);
    }
}
