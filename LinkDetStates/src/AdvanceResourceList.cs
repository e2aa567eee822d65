using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem bag's advance tab: one entry per advance material the player holds, in id order, with
/// the material's icon, name and count. The entry prefab has an "Icon" sprite and "Name" and
/// "Num" labels.
/// </summary>
public class AdvanceResourceList : MonoBehaviour
{
    public UIGrid m_Grid;
    public GameObject m_ItemPrefab;
    /// <summary>
    /// Shown instead of the list while no advance material is held.
    /// </summary>
    public GameObject m_NoResourceTips;

    private List<GameObject> m_Items = new List<GameObject>();

    public void Refresh()
    {
        foreach (GameObject item in m_Items)
        {
            item.transform.parent = null;
            Destroy(item);
        }
        m_Items.Clear();

        List<uint> ids = new List<uint>(GemsDataManager.Instance.advanceResourceList);
        ids.Sort();
        foreach (uint id in ids)
        {
            int num = GemsDataManager.Instance.GetAdvanceResourceNum(id);
            SSRes.DropMaterial material = GemsDataManager.Instance.GetResourceDropParam(id);
            if (num <= 0 || material == null)
            {
                continue;
            }
            GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab);
            item.name = id.ToString();
            Transform icon = item.transform.Find("Icon");
            if (icon != null)
            {
                icon.GetComponent<UISprite>().spriteName = StringUtility.UTF8BytesToString(ref material.szIcon);
            }
            Transform name = item.transform.Find("Name");
            if (name != null)
            {
                name.GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref material.szName);
            }
            Transform count = item.transform.Find("Num");
            if (count != null)
            {
                count.GetComponent<UILabel>().text = "x" + num.ToString();
            }
            m_Items.Add(item);
        }

        if (m_NoResourceTips != null)
        {
            m_NoResourceTips.SetActiveRecursively(m_Items.Count == 0);
        }
        m_Grid.Reposition();
    }
}
