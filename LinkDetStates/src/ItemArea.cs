using UnityEngine;

public class ItemArea : MonoBehaviour
{
    public UISprite m_AreaFlag;


    public UILabel m_AreaLabel;

    /// <summary>
    /// A UIPanel on this prefab is removed when it is enabled, so its widgets are drawn by the
    /// panel of whichever screen contains it.
    /// </summary>
    private void OnEnable() 
    {
        //
        // 因为开发之初没有制定界面规范
        // 1) 导致该 prefab 每个界面均有 panel
        // 2) 导致每个界面均导随着 PANEL 的调整而调整
        //
        // 所以，增加此处纠正代码。
        // 2012/7/31
        UIPanel panelInChild = GetComponent<UIPanel>();
        if (panelInChild != null)
        {
            // NGUITools.Destroy is used instead of Object.Destroy so that NGUI handles the widget
            // detach.
            NGUITools.Destroy(panelInChild);
        }
    }
}
