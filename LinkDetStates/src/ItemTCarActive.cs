/*
 * Fills one activation-condition card for a transform car: the list of qualifying cars, the rate
 * and refit-level requirements, and the player's standing against them. Init writes the fixed
 * condition text first. It then asks ssActiveTransformCarCfg.IsTCarActiveCondMet for a state and a
 * car ID, and RefreshCondMetInfo uses that state to choose the car shown, the tip text and whether
 * the labels turn gray. A met condition also makes Garage light the transformer component named in
 * the config.
 */
using UnityEngine;
using SSRes;
using Protocol;

public class ItemTCarActive : MonoBehaviour {
    public GameObject m_goTip;
    public UISprite m_CarClass;
    public UISprite m_CarIcon;
    public UILabel m_CarName;
    public UILabel m_CondLabelCar;
    public UILabel m_CondLabelRate;
    public UILabel m_CondLabelRefitLevel;
    public UILabel m_LabelTip;
    public GameObject m_goCarNameBG;

    /// <summary>
    /// The config last given to Init; m_state holds the result evaluated from it, so other code can
    /// read the outcome after Init returns.
    /// </summary>
    public TCarActiveCondCfg m_condCfg;
    public ssActiveTransformCarCfg.TCarActiveCondMetState m_state;

    public void Init(TCarActiveCondCfg cond, uint index)
    {
        m_condCfg = cond;
        RefershCondLabelCar(cond);
        m_CondLabelRate.text = StringUtility.UTF8BytesToString(ref cond.szRateString);

        // A level of zero means there is no refit requirement, so the line is hidden instead of
        // filled in.
        if (cond.bLevel > 0)
            m_CondLabelRefitLevel.text = string.Format(Localization.instance.Get("TCarActiveCond_RefitLevel"), cond.bLevel);
        else
            m_CondLabelRefitLevel.gameObject.SetActiveRecursively(false);

        RefreshCondMetInfo(cond);
    }

    private void RefershCondLabelCar(TCarActiveCondCfg cond)
    {
        string s = string.Empty;
        // The allowed car names are joined with " / ", so three IDs give "A / B / C". A count of
        // zero shows a dedicated localized text instead.
        if (cond.bLimitCarNum == 0)
        {
            s = Localization.instance.Get("TCarActiveCond_ZeroCar");
        }
        else
        {
            for (int i = 0; i < cond.bLimitCarNum; i++)
            {
                // The last name gets no separator after it; every earlier name is followed by " /
                // ".
                if (i == cond.bLimitCarNum - 1)
                {
                    s += Localization.instance.Get("Thing_Name_" + cond.LimitCarIDArray[i]);
                }
                else
                {
                    s += Localization.instance.Get("Thing_Name_" + cond.LimitCarIDArray[i]);
                    s += " / ";
                }
            }
        }
        m_CondLabelCar.text = s;
    }

    private void RefreshCondMetInfo(TCarActiveCondCfg cond)
    {
        uint carID = 0;
        // carID is read only by the success cases and the RefitLevelLow and RateLow cases. NotHave
        // and PeriodCarCannotUse display the first configured car instead.
        m_state = ssActiveTransformCarCfg.IsTCarActiveCondMet(cond, out carID);
        switch (m_state)
        {
            case ssActiveTransformCarCfg.TCarActiveCondMetState.MoreCar_OK:
            case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_OK:
            case ssActiveTransformCarCfg.TCarActiveCondMetState.ZeroCar_OK:
                RefreshCarMetInfo(carID);
                m_goTip.SetActiveRecursively(false);
                Garage.Instance.LightMechComponents(cond.bTransformerComponent);
                break;
            case ssActiveTransformCarCfg.TCarActiveCondMetState.MoreCar_Fail:
            case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_CarUsed:
            case ssActiveTransformCarCfg.TCarActiveCondMetState.ZeroCar_Fail:
                // There is no single car to show, so the name, the class badge and the name
                // background are hidden and a default icon fills the slot.
                m_CarName.gameObject.SetActiveRecursively(false);
                m_CarClass.gameObject.SetActiveRecursively(false);
                m_CarIcon.spriteName = "DefaultCarIcon2";
                m_CarIcon.MakePixelPerfect();
                m_LabelTip.text = Localization.instance.Get("TCarActiveCond_NoCarMet");
                ChangeTextColor();
                m_goCarNameBG.SetActiveRecursively(false);
                break;
            case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_RefitLevelLow:
                RefreshCarMetInfo(carID);
                m_LabelTip.text = Localization.instance.Get("TCarActiveCond_RefitLevelLow");
                ChangeTextColor();
                break;
            case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_RateLow:
                RefreshCarMetInfo(carID);
                m_LabelTip.text = Localization.instance.Get("TCarActiveCond_RateLow");
                ChangeTextColor();
                break;
            case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_NotHave:
                // The player has no fitting car, so the first ID in the config is the one
                // displayed.
                RefreshCarMetInfo(cond.LimitCarIDArray[0]);
                m_LabelTip.text = Localization.instance.Get("TCarActiveCond_NotHave");
                ChangeTextColor();
                break;
            case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_PeriodCarCannotUse:
                RefreshCarMetInfo(cond.LimitCarIDArray[0]);
                m_LabelTip.text = Localization.instance.Get("TCarActiveCond_PeriodCarCannotUse");
                ChangeTextColor();
                break;
            default: break;
        }
    }

    private void RefreshCarMetInfo(uint carID)
    {
        VehicleParam info;
        // The class badge changes only when the player's vehicle data holds this car; the icon and
        // name below are set either way.
        if (ssGame.Instance.m_PlayerProfile.m_VehicleData.TryGetValue(carID, out info))
        {
            sbyte rate = info.chRate;
            VEHICLE_TYPE type = (VEHICLE_TYPE)info.bVehicleType;
            // The badge name is a prefix plus the rate. Rate 3 gives FriendClass3, FriendClassT3
            // for a transform vehicle, and FriendClassR3 when the type equals VEHICLE_TYPE_MAX.
            string spriteName = "FriendClass" + rate;

            if (type == VEHICLE_TYPE.VEHICLE_TYPE_MAX)
            {
                spriteName = "FriendClassR" + rate;
            }
            else if (type == VEHICLE_TYPE.VT_TRANSFORM_VEHICLE)
            {
                spriteName = "FriendClassT" + rate;
            }

            m_CarClass.spriteName = spriteName;
            m_CarClass.MakePixelPerfect();
            // This scale comes after MakePixelPerfect, so x and y end at 80% of the size that call
            // set.
            m_CarClass.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), m_CarClass.transform.localScale);
        }

        m_CarIcon.spriteName = carID.ToString();
        m_CarIcon.MakePixelPerfect();
        m_CarName.text = Localization.instance.Get("Thing_Name_" + carID);
    }

    private void ChangeTextColor()
    {
        // Grays the car name and both condition labels to mark an unmet condition; every failure
        // state calls this except the three no-car ones, which hide the name instead.
        m_CarName.color = new Color(0.5686f, 0.5686f, 0.5686f);
        m_CondLabelRate.color = new Color(0.5686f, 0.5686f, 0.5686f);
        m_CondLabelRefitLevel.color = new Color(0.5686f, 0.5686f, 0.5686f);
    }
}
