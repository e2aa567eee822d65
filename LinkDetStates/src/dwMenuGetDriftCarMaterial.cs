/*
 * Popup listing the stations where a given drift car material can be earned. Create releases any
 * previous popup, instantiates the prefab, stores the station type and item ID, and then calls
 * RefreshLevels. RefreshLevels asks dwStationCfg.GetLevelsByAward for the matching level indices
 * and clones one row per index, routing each row's button messages to this popup. If the list is
 * empty, a cannot-get tip is shown instead. Picking a row closes the popup, writes that row's
 * station into dwStationCfg's static fields and switches the garage view to the level detail
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class dwMenuGetDriftCarMaterial : MonoBehaviour
{
    public GameObject m_goLevelAttachPoint;

    public GameObject m_goItemGetDriftCarMaterial;

    public UILabel m_labelTip;
    [HideInInspector]
    private static dwMenuGetDriftCarMaterial m_Instance = null;

    private uint m_itemID;

    /// <summary>
    /// The common type is the default until Create overwrites it.
    /// </summary>
    private Protocol.ENMDRIFTSTATIONTYPE m_type = Protocol.ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_COMMON;

    public static void Create(Protocol.ENMDRIFTSTATIONTYPE _type, uint _itemID)
    {
        // Releasing happens before the camera check, so a missing UI camera leaves no popup open.
        ReleaseObject();
        Camera camera = ssGame.UICamera;
        if (null == camera)
        {
            return;
        }
        GameObject uiCamera = camera.gameObject;
        if (null != uiCamera)
        {
            GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwMenuGetDriftCarMaterial")) as GameObject;
            go.transform.parent = uiCamera.transform;
            go.transform.localPosition = new Vector3(0, 0, -40);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;


            m_Instance = go.GetComponent<dwMenuGetDriftCarMaterial>();
            if (null != m_Instance)
            {
                m_Instance.m_type = _type;
                m_Instance.m_itemID = _itemID;

                m_Instance.RefreshLevels();
            }
        }
    }

    private static void ReleaseObject()
    {
		if (null != m_Instance)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }

    private void OnClose()
    {
        if (this == m_Instance)
        {
            ReleaseObject();
        }
    }

    private void RefreshLevels()
    {
        // Each entry is a level index passed to the row's Init together with m_type.
        List<int> list = dwStationCfg.GetLevelsByAward(m_type, m_itemID);
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = Instantiate(m_goItemGetDriftCarMaterial) as GameObject;
            // Rows are named by their position, such as "0", "1" and so on.
            go.name = i.ToString();
            go.transform.parent = m_goLevelAttachPoint.transform;
            go.transform.localScale = Vector3.one;
            // Rows stack downward 114 units apart; for example, the third row (i = 2) sits at y =
            // -228.
            go.transform.localPosition = new Vector3(0, i * -114, 0);
            UIButtonMessage[] uibuttonMessages = go.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage uibuttonMessage in uibuttonMessages)
            {
                // Redirecting the messages makes clicks call OnSelectItem and OnClose on this
                // popup, with the row's object as the sender.
                uibuttonMessage.target = gameObject;
            }
            dwItemGetDriftCarMaterial itemGetDriftCarMaterial = go.GetComponent<dwItemGetDriftCarMaterial>();

            if (null != itemGetDriftCarMaterial)
            {
                itemGetDriftCarMaterial.Init(m_type, list[i]);
            }
        }

        // An empty list shows the localized cannot-get text. Any rows found hide the tip label
        // entirely.
        if (list.Count == 0)
        {
            m_labelTip.text = Localization.instance.Get("dwFragCannotGet");
        }
        else
        {
            m_labelTip.gameObject.SetActiveRecursively(false);
        }
    }

    private void OnSelectItem(GameObject sender)
    {
        // Senders without a dwItemGetDriftCarMaterial component are ignored and the popup stays
        // open.
        dwItemGetDriftCarMaterial item = sender.GetComponent<dwItemGetDriftCarMaterial>();
        if (null != item)
        {
            ReleaseObject();

            // The round type, station type and level index are written before the state switch,
            // and a common round type is always used here.
            dwStationCfg.m_RoundType = Protocol.ENMDRIFTROUNDTYPE.ENMDRIFTROUNDTYPE_COMMON;
            dwStationCfg.m_StationType = item.m_stationType;
            dwStationCfg.m_LevelIndex = item.m_stationIndex;


            // The current state is saved so the top navigation can return to it.
            dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_DETAIL);
        }
    }
}
