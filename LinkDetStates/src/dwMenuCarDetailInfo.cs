/*
 * Shows one drift car's icon, localized description, performance attributes and switch arrows. It
 * works either for the garage's currently selected owned car or for an unowned car given by
 * m_carItemID. The static m_bHaveThisCar picks the mode and must be set before RebuildWidget runs.
 * OnLeft and OnRight step the garage's selected car.
 */
using UnityEngine;

public class dwMenuCarDetailInfo : MenuComponent<dwMenuCarDetailInfo>
{
    public GameObject m_goCar;
    public UILabel m_labelCarDesc;
    public GameObject[] m_Attributes;
    public GameObject m_goArrow;
    public AudioClip m_audioClip;
    public static bool m_bHaveThisCar = false;
    public static uint m_carItemID = 0;
    public override void RebuildWidget()
    {
        // In owned mode, m_carItemID is replaced with the selected car's ID before the refresh
        // steps, which read it for the description and attributes.
        if (m_bHaveThisCar)
        {
            var driftCarInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(Garage.Instance.m_CurrentSelectedDriftCarID);
            if (driftCarInfo != null)
            {
                m_carItemID = driftCarInfo.dwCarID;
            }
        }
        RefreshCarInfo();
        RefreshCarAttributes();
        RefreshArrow();
    }

    private void RefreshCarInfo()
    {
        var item = m_goCar.GetComponent<dwItem>();
        if (null != item)
        {
            if (m_bHaveThisCar)
            {
                ulong itemInstanceID = Garage.Instance.m_CurrentSelectedDriftCarID;
                Protocol.DriftCarInfo carInfo = dwPlayerDriftCarMgr.QueryDriftCarInfo(itemInstanceID);
                if (carInfo != null)
                {
                    // An owned car shows its real level and quality. An unowned car is shown at
                    // level 1 and quality 1.
                    item.InitItem(carInfo.dwCarID, SSRes.THINGTYPE.THING_TYPE_DRIFTCAR, 0, (int)dwPlayerDriftCarMgr.GetCarLevel(itemInstanceID), false, carInfo.bCarQuality, false, false, true, false);
                }
            }
            else
            {
                item.InitItem(m_carItemID, SSRes.THINGTYPE.THING_TYPE_DRIFTCAR, 0, 1 , false, 1, false, false, true, false);
            }
        }
        m_labelCarDesc.text = Localization.instance.Get("dwTrunkItemDesc_" + m_carItemID);
    }

    private void RefreshCarAttributes()
    {
        // All attribute rows are hidden first, so none stay visible when no attributes are found.
        for (int i = 0; i < m_Attributes.Length; i++)
        {
            m_Attributes[i].SetActiveRecursively(false);
        }
        SSRes.DriftCarPerformAttr carAttr = null;
        if (m_bHaveThisCar)
        {
            // The lookup takes either an instance ID with item 0 for an owned car, or 0 with an
            // item ID for an unowned one.
            carAttr = dwPlayerDriftCarMgr.GetDriftCarTotalPerformAttr(Garage.Instance.m_CurrentSelectedDriftCarID, 0);
        }
        else
        {
            carAttr = dwPlayerDriftCarMgr.GetDriftCarTotalPerformAttr(0, m_carItemID);
        }
        if (carAttr != null)
        {
            dwMenuPartsUpgrade.RefreshAttribute(m_Attributes, carAttr);
        }
    }

    private void RefreshArrow()
    {
        // The switch arrows appear only for owned cars, since OnLeft and OnRight cycle through the
        // garage's owned cars.
        if (m_bHaveThisCar)
        {
            m_goArrow.SetActiveRecursively(true);
        }
        else
        {
            m_goArrow.SetActiveRecursively(false);
        }
    }

    private void OnLeft()
    {
        NGUITools.PlaySound(m_audioClip, 1.0f, 1.0f);
        Garage.Instance.NextDriftCar(-1);
    }

    private void OnRight()
    {
        NGUITools.PlaySound(m_audioClip, 1.0f, 1.0f);
        Garage.Instance.NextDriftCar(1);
    }
}
