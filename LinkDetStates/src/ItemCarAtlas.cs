/*
 * Fills one car entry in a car list. Init(uint) builds it from catalogue data for any car ID and
 * marks unowned cars with the state object. Init(ssVehicleInfo) builds it for an owned vehicle,
 * also recording the native model's rate and, in PVP mode, showing gem skill slots through
 * RefreshPVPSkillType. OnClickItem clears the entry's red point and forwards the click to the
 * configured receiver by message.
 */
using UnityEngine;

public class ItemCarAtlas : ssObjectPool
{
	public UILabel m_labelName;
	public UISprite m_spriteCarIcon;
	public UISprite m_spriteClass;
	public GameObject m_selectEventReceiver;
	public string m_eventHandler;
    public GameObject m_State;
    public GameObject m_SelfBG;
    public GameObject m_RedPoint;
    public GameObject m_PVPSlot1;
    public GameObject m_PVPSlot2;
    public GameObject m_Enhance;

    public UILabel m_LabelEnhance;

    public uint m_carID;

    public uint m_nativeID;
    [HideInInspector]
    public byte m_nativeRate;
    [HideInInspector]
    public byte m_curRate;



    public void Init(uint carID)
	{
        m_carID = carID;
        // This overload reads the vehicle data without a ContainsKey check, so the ID must already
        // be in the profile's vehicle data.
        SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.m_VehicleData[m_carID];

		m_labelName.text = StringUtility.UTF8BytesToString(ref vehicleParam.szName);
        m_spriteCarIcon.spriteName = m_carID.ToString();
		m_spriteCarIcon.MakePixelPerfect();

        // The class sprite name is "FriendClass", "FriendClassR" or "FriendClassT" by vehicle
        // type, plus the rate; a rate 2 taxi gives "FriendClassT2".
        m_curRate = (byte)vehicleParam.chRate;
        Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)vehicleParam.bVehicleType;
        if (vehicleType == Protocol.VEHICLE_TYPE.ENM_VEHICLE_TYPE_RACER)
        {
            m_spriteClass.spriteName = "FriendClassR" + m_curRate;
        }
        else if (vehicleType == Protocol.VEHICLE_TYPE.ENM_VEHICLE_TYPE_TAXI)
        {
            m_spriteClass.spriteName = "FriendClassT" + m_curRate;
        }
        else
        {
            m_spriteClass.spriteName = "FriendClass" + m_curRate;
        }

        if (m_RedPoint != null)
        {
            // Naming the red point "Car_" + ID lets OnClickItem pass that name to RedPoint.Touch
            // later.
            string str = "Car_" + m_carID;
            m_RedPoint.name = str;
            m_RedPoint.SetActiveRecursively(true);
        }

        if (m_State != null)
        {
            // When m_State is assigned, cars missing from ssVehicleData.m_VehicleList show the
            // state object with the enhance group hidden; owned cars show their combat value
            // instead.
            if (!ssVehicleData.m_VehicleList.ContainsKey(m_carID))
            {
                m_Enhance.SetActiveRecursively(false);
                m_State.SetActiveRecursively(true);
            }
            else
            {
                ssVehicleInfo info = ssVehicleData.m_VehicleList[m_carID];
                m_LabelEnhance.text = ssVehicleRelayData.GetCarCombat(m_carID).ToString();
                m_State.SetActiveRecursively(false);
            }
        }

        if (m_SelfBG != null)
        {
            m_SelfBG.SetActiveRecursively(false);
        }
	}

	public void Init(ssVehicleInfo info)
	{
		m_carID = info.ID;
        m_nativeID = info.NativeID;

        // If the vehicle ID has no profile entry, only m_carID, m_nativeID and the hidden state
        // object are set.
        if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(info.ID))
        {
            SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.m_VehicleData[info.ID];

            m_labelName.text = StringUtility.UTF8BytesToString(ref vehicleParam.szName);
            m_spriteCarIcon.spriteName = info.ID.ToString();
            m_spriteCarIcon.MakePixelPerfect();

            if (m_LabelEnhance != null)
            {
                m_LabelEnhance.text = ssVehicleRelayData.GetCarCombat(m_carID).ToString();
            }

            m_curRate = (byte)vehicleParam.chRate;
            Protocol.VEHICLE_TYPE vehicleType = (Protocol.VEHICLE_TYPE)vehicleParam.bVehicleType;
            if (vehicleType == Protocol.VEHICLE_TYPE.ENM_VEHICLE_TYPE_RACER)
            {
                m_spriteClass.spriteName = "FriendClassR" + m_curRate;
            }
            else if (vehicleType == Protocol.VEHICLE_TYPE.ENM_VEHICLE_TYPE_TAXI)
            {
                m_spriteClass.spriteName = "FriendClassT" + m_curRate;
            }
            else
            {
                m_spriteClass.spriteName = "FriendClass" + m_curRate;
            }

            //找到了该车辆级别的记录，那么改车不可能为空
            if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(info.NativeID))
            {
                //同理，该车型记录也不可能不存在
                vehicleParam = ssPlayerProfile.Instance.m_VehicleData[info.NativeID];
                // m_nativeRate is the rate of the NativeID model, kept beside m_curRate of the
                // vehicle itself; if NativeID is missing, it keeps its old value and ssLogger.Log
                // is called.
                m_nativeRate = (byte)vehicleParam.chRate; 
            }
            else
            {
                ssLogger.Log(string.Format("[GemsDebug] : Can't find NativeId#{0} VehicleParam", info.NativeID), this);
            }

            //PVP新增GemSlot类型
            m_PVPSlot1.SetActiveRecursively(false);
            // Both PVP slots start hidden; only in PVP mode is a slot with a non-zero type shown,
            // slot 1 as position 0 and slot 2 as position 1.
            m_PVPSlot2.SetActiveRecursively(false);

            if (ssPlayerInfo.m_RaceMode == Protocol.GameMode.ENM_GameMode_PVP)
            {
                // In PVP mode the enhance group is hidden while the slots are shown.
                m_Enhance.SetActiveRecursively(false);

                SSRes.VehicleParam param = ssPlayerProfile.Instance.GetVehicleParam(m_carID);

                if (param.bPVPSlot1Type > 0)
                {
                    RefreshPVPSkillType(m_PVPSlot1, 0, param.bPVPSlot1Type);
                }

                if (param.bPVPSlot2Type > 0)
                {
                    RefreshPVPSkillType(m_PVPSlot2, 1, param.bPVPSlot2Type);
                }
            }
        }

        if (m_State != null)
        {
            // The state object is hidden for every owned vehicle, whether or not its data was
            // found.
            m_State.SetActiveRecursively(false);
        }
    }

	void OnClickItem(GameObject sender)
	{
		// The red point cleared is the one on the sender's ItemCarAtlas, but the message carries
		// this component as its argument; DontRequireReceiver avoids an error when no handler
		// exists.
		ItemCarAtlas item = sender.GetComponent<ItemCarAtlas>();

		if (item!=null && item.m_RedPoint != null)
		{
			string name = item.m_RedPoint.name;
			RedPoint.Touch(name,false);
		}

		m_selectEventReceiver.SendMessage(m_eventHandler, this, SendMessageOptions.DontRequireReceiver);

	}

    public void RefreshPVPSkillType(GameObject SkillSlot, uint slotPos, uint slotType)
    {
        SkillSlot.SetActiveRecursively(true);

        //刷新状态：技能情况
        uint iGemSkillID = irPVPPlayerInfo.GetSkillIDOnSlot(m_carID, slotPos);

        // Both sprites are found by child name under the slot; an equipped skill (ID above 0) gets
        // the coloured tab and "skillSlot" + type, and an empty slot gets the gray variants, e.g.
        // type 2 gives "grayskillSlot2".
        UISprite tabBG = SkillSlot.transform.Find("SlotTypeBG").GetComponent<UISprite>();
        UISprite tabType = SkillSlot.transform.Find("SlotType").GetComponent<UISprite>();
        if (iGemSkillID > 0)
        {
            tabBG.spriteName = "GaragePVP_IconSkillTab1";
            tabBG.MakePixelPerfect();
            tabType.spriteName = "skillSlot" + slotType;
            tabType.MakePixelPerfect();
        }
        else
        {
            tabBG.spriteName = "GaragePVP_IconGraySkillTab1";
            tabBG.MakePixelPerfect();
            tabType.spriteName = "grayskillSlot" + slotType;
            tabType.MakePixelPerfect();
        }
    }
}
