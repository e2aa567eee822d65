/*
 * Shows a single fragment-information popup. Create destroys any earlier instance, instantiates
 * the prefab under the UI camera, records it in m_Current and sets its localized tip text. Closing
 * destroys it through ReleaseObject.
 */
using UnityEngine;

public class MenuVehicleFragInfo : MonoBehaviour {
    
    private static MenuVehicleFragInfo m_Current;
    public UILabel m_FragTip;
   
    public static MenuVehicleFragInfo Create()
    {
        ReleaseObject();
        
        GameObject goVehicleChanged = Instantiate(Resources.Load("UI/Normal/MenuVehicleFragInfo")) as GameObject;

        GameObject goUICamera = ssGame.UICamera.gameObject;
        if (null != goUICamera)
        {
            goVehicleChanged.transform.parent = goUICamera.transform;
            goVehicleChanged.transform.localPosition = new Vector3(0, 0, 0);
            goVehicleChanged.transform.localRotation = Quaternion.identity;
            goVehicleChanged.transform.localScale = Vector3.one;
        }
        
        MenuVehicleFragInfo menuVehicleFragInfo = goVehicleChanged.GetComponent<MenuVehicleFragInfo>();
        // Recording the instance lets ReleaseObject find it, so at most one such popup exists.
        m_Current = menuVehicleFragInfo;

        if (null != m_Current)
        {
            m_Current.m_FragTip.text = Localization.instance.Get("VehicleFragTip");
        }

        return menuVehicleFragInfo;
    }

    public static void ReleaseObject()
    {
        if (null != m_Current)
        {
            Destroy(m_Current.gameObject);
            m_Current = null;
        }
    }

    private void OnClose()
    {
        // Clears the static reference as well, so a later Create starts fresh.
        ReleaseObject();
    }
}
