/*
 * Shows a picker of numIcon guild icons and reports the choice through a callback. OnShowIconPanel
 * stores the callback, shows the window and builds one item per icon, with each item and its
 * sprite named by its index. OnChoose parses the clicked object's name, writes the icon id into
 * the cached guild info, calls back with true and destroys the window. OnClose calls back with the
 * current values, which are 0 and false when nothing was chosen, then destroys the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuMotorcadeIcon : MenuComponent<MenuMotorcadeIcon>
{
    public UIGrid m_Grid;
    /// <summary>
    /// Number of icon items; their sprite names run "0" to "9".
    /// </summary>
    static int numIcon = 10;     //徽标数量

    public delegate void OnNotifyRefleshIcon(uint IndexIcon, bool IsNeedUpdate);
    OnNotifyRefleshIcon notifyRefleshIcon;

    private List<GameObject> m_ItemList = new List<GameObject>();
    uint IndexIconOut = 0;
    bool isNeedUpdate = false;

    public override void RebuildWidget()
    {
        // Clears the selection so that a close without a choice reports no update.
        IndexIconOut = 0;

        isNeedUpdate = false;
        foreach (GameObject item in m_ItemList)
        {
            if (item)
            {
                // Destroy runs only at the end of the frame, so detaching now keeps the old items
                // out of the following Reposition.
                item.transform.parent = null;
            }

            Destroy(item);
        }
        m_ItemList.Clear();

        m_Grid.Reposition();
    }

    public void OnShowIconPanel(OnNotifyRefleshIcon callback)
    {
        notifyRefleshIcon = callback;
        Visable(true);

        ShowIcon();
    }

    void ShowIcon()
    {
        // 数据重置
        RebuildWidget();

        // 生成10个徽标
        for (int i = 0; i < numIcon; ++ i)
        {
			GameObject item = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("UI/Normal/ItemMotorcadeIcon")) as GameObject;
            // The index as a name is what OnChoose parses back into the icon id.
            item.name = i.ToString();
            UIButtonMessage[] comps = item.GetComponentsInChildren<UIButtonMessage>();

            foreach (UIButtonMessage comp in comps)
            {
                comp.target = this.gameObject;
            }

            m_ItemList.Add(item);

            UnityEngine.Transform itemTransform = item.transform;
            itemTransform.parent = this.m_Grid.transform;
			itemTransform.localScale = UnityEngine.Vector3.one;
			itemTransform.localPosition = UnityEngine.Vector3.zero;

            // 显示 icon
            UISprite iconSprite = itemTransform.Find("Icon").GetComponent<UISprite>();
            string iconSpriteName = i.ToString();
            iconSprite.spriteName = iconSpriteName;
            iconSprite.MakePixelPerfect();
        }
        m_Grid.Reposition();
    }

    // 选中某个徽标
    public void OnChoose(UnityEngine.GameObject send)
    {
        string value = send.name;
        uint IndexIcon = 0;

        // A name that does not parse as a number is ignored, and the window stays open.
        if (uint.TryParse(value, out IndexIcon) != false)
        {
            IndexIcon = uint.Parse(value);
            isNeedUpdate = true;
            IndexIconOut = IndexIcon;

            // 辅助改界面
            if (ssMotorcadeData.m_MyGuildInfo != null)
            {
                // Updates the in-memory guild info so that screens reading it show the new icon.
                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID = (byte)IndexIcon;
            }

            if (notifyRefleshIcon != null)
            {
                notifyRefleshIcon(IndexIconOut, isNeedUpdate);
            }

            // 销毁窗口
            Destroy(this.gameObject);
        }
    }

    // 关闭徽标窗口
    void OnClose()
    {
        if (notifyRefleshIcon != null)
        {
            notifyRefleshIcon(IndexIconOut, isNeedUpdate);
        }

        Destroy(this.gameObject);
    }
}
