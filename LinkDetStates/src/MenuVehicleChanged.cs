/*
 * Shows a single popup announcing the car the player obtained through a fragment exchange. Create
 * destroys any earlier popup, instantiates the prefab under the UI camera, stores it in m_Current
 * and fills it from ssVehicleFragmentData. RefreshChangeInfo sets the car's icon, class badge,
 * name and trophy refund. Closing destroys the popup and asks the fragment data to reset the
 * exchange.
 */
using UnityEngine;

public class MenuVehicleChanged : MonoBehaviour
{
    private static MenuVehicleChanged m_Current;
    public UILabel m_CarName;
    public UISprite m_CarIcon;
    public UISprite m_CarClass;
    public UILabel m_CarTip;
    public UILabel m_TrophyNum;

    public GameObject m_goFragTip;

    public static MenuVehicleChanged Create()
    {
        ReleaseObject();

        GameObject goVehicleChanged = Instantiate(Resources.Load("UI/Normal/MenuVehicleChanged")) as GameObject;

        GameObject goUICamera = ssGame.UICamera.gameObject;
        if (null != goUICamera)
        {
            goVehicleChanged.transform.parent = goUICamera.transform;
            goVehicleChanged.transform.localPosition = new Vector3(0, 0, -17);
            goVehicleChanged.transform.localRotation = Quaternion.identity;
            goVehicleChanged.transform.localScale = Vector3.one;
        }
        
        MenuVehicleChanged menuVehicleChanged = goVehicleChanged.GetComponent<MenuVehicleChanged>();
        // Stored before filling, so a later Create or close finds and destroys this instance.
        m_Current = menuVehicleChanged;

        if (null != m_Current)
        {
            m_Current.RefreshChangeInfo();
        }

        return menuVehicleChanged;
    }

    private void RefreshChangeInfo()
    {
        uint dwChangedCarID = ssVehicleFragmentData.GetCurrentExchangeVehicle();

        // The icon sprite is named after the raw car ID.
        m_CarIcon.spriteName = dwChangedCarID.ToString();
        m_CarIcon.MakePixelPerfect();

        SSRes.VehicleParam stVehicleDate = null;
        if (ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(dwChangedCarID, out stVehicleDate))
        {
            sbyte rate = stVehicleDate.chRate;
            Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)stVehicleDate.bVehicleType;
            // The badge name is a type prefix plus the rate, e.g. a compete car with rate 2 gets
            // "FriendClassR2" and other types get "FriendClass2". Cars without a profile entry
            // keep the prefab's badge.
            string strFriendClass = "FriendClass" + rate;
            if (vehicleType == Protocol.VEHICLE_TYPE.VEHICLE_COMPETE)
            {
                strFriendClass = "FriendClassR" + rate;
            }
            else if (vehicleType == Protocol.VEHICLE_TYPE.VEHICLE_TANK)
            {
                strFriendClass = "FriendClassT" + rate;
            }
            m_CarClass.spriteName = strFriendClass;
        }

        

        m_CarName.text = Localization.instance.Get("Thing_Name_" + dwChangedCarID);
        m_CarTip.text = Localization.instance.Get("VehicleChange_CarTip");

        uint dwFragTrophy = ssVehicleFragmentData.GetReturnTrophy();
        // When there is no trophy refund, the whole refund tip is hidden instead of showing zero.
        if (dwFragTrophy > 0)
        {
            m_TrophyNum.text = dwFragTrophy.ToString();
        }
        else
        {
            m_goFragTip.SetActiveRecursively(false);
        }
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
        ReleaseObject();
        // The fragment reset request is sent after the popup has been destroyed.
        ssVehicleFragmentData.ReqResetVehicleFrag();
    }
}
