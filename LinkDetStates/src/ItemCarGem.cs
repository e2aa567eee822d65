/*
 * Fills one pooled list item that shows a vehicle and its gem slots. Init reads the vehicle's
 * entry from the player profile to set the name, icon, combat label and class sprite. It then
 * walks every notch and shows it as filled, open-but-empty or locked, based on the vehicle's gem
 * instance IDs and its notch turn-on bit mask. During that walk it decides whether to light the
 * red point. A click reaches OnShowCarGems, which hands this item to the configured receiver.
 */
using UnityEngine;

/// <summary>
/// The public fields hold widget references plus the IDs and rates that Init copies from the
/// vehicle data, so a receiver given this item can read them.
/// </summary>
public class ItemCarGem : ssObjectPool
{
    public UILabel              m_labelName;                        // 车辆名称
    public UISprite             m_spriteCarIcon;                    // 车辆图标
    public UISprite             m_spriteClass;                      // 车辆品级
    public GameObject           m_selectEventReceiver;              // 选择事件接收对象
    public string               m_eventHandler;                     // 选择事件处理方法
    public GameObject[]         m_notches;                          // 宝石槽位列表
    public GameObject           m_uiRedPoint;                       // 有新宝石和升级的红点
	public GameObject	        m_State;                            // 出战/留守 状态
    public GameObject           m_SelfBG;
    public GameObject           m_Enhance;                          // 增幅
    public UILabel              m_LabelEnhance;                     // 增幅文本
    public uint                 m_carID;                            // 车辆唯一id
    public uint                 m_nativeID;                         // 码表id
	/// <summary>
	/// Written only when the native entry is found; otherwise it keeps whatever value the item
	/// already held.
	/// </summary>
	public byte                 m_nativeRate;		                // 车辆码表品级
    public byte                 m_curRate;                          // 车辆品级
	
	/// <summary>
	/// Refreshes every widget from the given vehicle. Pooled items can be reused, so the visibility
	/// of every touched child is set explicitly in each branch rather than relying on defaults.
	/// </summary>
	public void Init( ssVehicleInfo info )
	{
        m_carID = info.ID;
        m_nativeID = info.NativeID;
		// Collects the red-point condition across all notches; once true it stays true until the
		// end of Init.
		bool bShowRed = false;
        // m_carID is the key for both the profile's parameter table and ssVehicleData's list, so a
        // missing profile entry takes the else branch at the end.
        if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(m_carID))
        {
            SSRes.VehicleParam vehicleParam = ssPlayerProfile.Instance.m_VehicleData[m_carID];

            m_labelName.text = StringUtility.UTF8BytesToString(ref vehicleParam.szName);
            // The icon sprite is named after the vehicle ID, e.g. ID 1203 uses sprite "1203".
            m_spriteCarIcon.spriteName = info.ID.ToString();
            m_spriteCarIcon.MakePixelPerfect();
            if (m_LabelEnhance != null)
            {
                m_LabelEnhance.text = ssVehicleRelayData.GetCarCombat(m_carID).ToString();
            }

            m_curRate = (byte)vehicleParam.chRate;


            // The class sprite prefix depends on vehicle type. With rate 3, a SupperCar gets
            // "FriendClassR3", a Thief "FriendClassT3", and any other type "FriendClass3".
            Protocol.VEHICLE_TYPE type = (Protocol.VEHICLE_TYPE)vehicleParam.bVehicleType;
            if (type == Protocol.VEHICLE_TYPE.SupperCar)
            {
                m_spriteClass.spriteName = "FriendClassR" + m_curRate;
            }
            else if (type == Protocol.VEHICLE_TYPE.Thief)
            {
                m_spriteClass.spriteName = "FriendClassT" + m_curRate;
            }
            else
            {
                m_spriteClass.spriteName = "FriendClass" + m_curRate.ToString();
            }
            // vehicleParam is reused here; the name and rate of the vehicle itself were already
            // read above.
            if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(info.NativeID))
            {
                vehicleParam = ssPlayerProfile.Instance.m_VehicleData[info.NativeID];
                m_nativeRate = (byte)vehicleParam.chRate;
            }
            else
            {
                ssLogger.Log(string.Format("[GemsDebug] : Can't find NativeId#{0} VehicleParam", info.NativeID), this);
            }

            // If the vehicle is absent from this list, the notches are left exactly as a previous
            // Init set them.
            if (ssVehicleData.m_VehicleList.ContainsKey(m_carID))
            {
                ssVehicleInfo vehicleInfo = ssVehicleData.m_VehicleList[m_carID];
                GemInfo gem = null;
                Transform widget = null;
                UISprite labelImage = null;
                Transform addWidget = null;
                Transform lockWidget = null;
                Transform qualityBG = null;
                Transform qualityWidget = null;


                // Indexes m_gemsInstanceIDs by notch position, so that array needs at least
                // m_notches.Length entries or indexing throws.
                for (int i = 0; i < m_notches.Length; i++)
                {
                    // Re-enables the whole notch first, because the missing-vehicle branch may
                    // have hidden it earlier. Each case below then switches individual children
                    // back off.
                    m_notches[i].SetActiveRecursively(true);
                    qualityBG = m_notches[i].transform.FindChild("BG");
                    // A positive instance ID means a gem sits in this notch.
                    if (vehicleInfo.m_gemsInstanceIDs[i] > 0)
                    {
                        if (qualityBG != null)
                        {
                            qualityBG.GetComponent<UISlicedSprite>().spriteName = "Gem_LittleIcon_BG02";
                        }

                        // If no owned gem matches the ID, only the background changes. The Add,
                        // Icon, Lock and Quality children keep their previous state, but the
                        // advance check below still runs.
                        gem = GemsDataManager.Instance.GetOwnGemInfo(vehicleInfo.m_gemsInstanceIDs[i]);
                        if (gem != null)
                        {
                            addWidget = m_notches[i].transform.FindChild("Add");
                            if (addWidget != null)
                            {
                                addWidget.gameObject.SetActiveRecursively(false);
                            }

                            widget = m_notches[i].transform.FindChild("Icon");
                            if (widget != null)
                            {
                                labelImage = widget.GetComponent<UISprite>();
                                if (labelImage != null)
                                {
                                    labelImage.spriteName = gem.gemServerInfo.dwJEWELID.ToString();
                                }
                            }

                            lockWidget = m_notches[i].transform.FindChild("Lock");
                            if (lockWidget != null)
                            {
                                lockWidget.gameObject.SetActiveRecursively(false);
                            }

                            qualityWidget = m_notches[i].transform.FindChild("Quality");
                            if (qualityWidget != null)
                            {
                                qualityWidget.gameObject.SetActiveRecursively(true);
                                qualityWidget.GetComponent<UILabel>().text = GemsDataManager.Instance.GetQualityExtraLevel(gem.gemServerInfo.bStoneQuality);
                            }

                            SetFrameworkColor(m_notches[i].transform, gem.gemServerInfo.bStoneQuality);
                        }
                        // The !bShowRed guard skips the CanAdvanceByCond lookup once a reason for
                        // the red point has been found.
                        if (!bShowRed && GemsDataManager.Instance.CanAdvanceByCond(vehicleInfo.m_gemsInstanceIDs[i]))
                        {
                            bShowRed = true;
                        }
                    }
                    else
                    {
                        // Bit i of the mask marks notch i as opened. For example, mask 5 (binary
                        // 101) opens notches 0 and 2 and leaves notch 1 locked.
                        if (((vehicleInfo.m_gemsNotchTurnOnFlag >> i) & 1) == 1)
                        {
                            if (qualityBG != null)
                            {
                                qualityBG.GetComponent<UISlicedSprite>().spriteName = "Gem_LittleIcon_BG";
                            }

                            addWidget = m_notches[i].transform.FindChild("Add");
                            if (addWidget != null)
                            {
                                addWidget.gameObject.SetActiveRecursively(true);
                                // The notch index is passed as the type, together with true. Any
                                // positive count switches the Add sprite and lights the red point;
                                // zero uses the other sprite.
                                if (GemsDataManager.Instance.GetGemsNumByNothType((byte)i, true) > 0)
                                {
                                    addWidget.GetComponent<UISprite>().spriteName = "jjj1";
                                    bShowRed = true;
                                }
                                else
                                {
                                    addWidget.GetComponent<UISprite>().spriteName = "jjj2";
                                }
                            }

                            widget = m_notches[i].transform.FindChild("Icon");
                            if (widget != null)
                            {
                                widget.gameObject.SetActiveRecursively(false);
                            }

                            lockWidget = m_notches[i].transform.FindChild("Lock");
                            if (lockWidget != null)
                            {
                                lockWidget.gameObject.SetActiveRecursively(false);
                            }

                            qualityWidget = m_notches[i].transform.FindChild("Quality");
                            if (qualityWidget != null)
                            {
                                qualityWidget.gameObject.SetActiveRecursively(false);
                            }

                            // An empty notch has quality 0 for its frame colour.
                            SetFrameworkColor(m_notches[i].transform, 0);
                        }
                        else
                        {
                            if (qualityBG != null)
                            {
                                qualityBG.GetComponent<UISlicedSprite>().spriteName = "Gem_LittleIcon_BG";
                            }

                            addWidget = m_notches[i].transform.FindChild("Add");
                            if (addWidget != null)
                            {
                                addWidget.gameObject.SetActiveRecursively(false);
                            }

                            widget = m_notches[i].transform.FindChild("Icon");
                            if (widget != null)
                            {
                                widget.gameObject.SetActiveRecursively(false);
                            }

                            lockWidget = m_notches[i].transform.FindChild("Lock");
                            if (lockWidget != null)
                            {
                                lockWidget.gameObject.SetActiveRecursively(true);
                            }

                            qualityWidget = m_notches[i].transform.FindChild("Quality");
                            if (qualityWidget != null)
                            {
                                qualityWidget.gameObject.SetActiveRecursively(false);
                            }
                            SetFrameworkColor(m_notches[i].transform, 0);

                            // A locked notch triggers the red point when at least one punch tool
                            // exists for its index.
                            if (!bShowRed && GemsDataManager.Instance.GetPunchNotchToolNum((byte)i) > 0)
                            {
                                bShowRed = true;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Without profile data nothing can be shown, so every notch is hidden.
            for (int i = 0; i < m_notches.Length; i++)
            {
                m_notches[i].SetActiveRecursively(false);
            }
            ssLogger.Log(string.Format("[GemsDebug] : Can't find Id#{0} VehicleParam", m_carID), this);
        }
        // The red point is set in both directions so a reused item does not keep a stale dot.
        if (bShowRed)
        {
            if (m_uiRedPoint != null)
            {
                m_uiRedPoint.SetActiveRecursively(true);
            }
        }
        else
        {
            if (m_uiRedPoint != null)
            {
                m_uiRedPoint.SetActiveRecursively(false);
            }
        }
        // The state marker is always hidden after Init, whatever the vehicle data.
        if (m_State != null)
            m_State.SetActiveRecursively(false);
    }


	/// <summary>
	/// The sender argument is ignored. The receiver's method named by m_eventHandler gets this
	/// item. DontRequireReceiver avoids an error when no such method exists, but
	/// m_selectEventReceiver itself must be assigned.
	/// </summary>
	private void OnShowCarGems( GameObject sender )
	{
        m_selectEventReceiver.SendMessage( m_eventHandler, this, SendMessageOptions.DontRequireReceiver);
	}

    private void OnActivate(bool bChecked)
    {

    }

    /// <summary>
    /// Unlike the null-checked lookup in Init, this expects a "BG" child with a UISlicedSprite on
    /// every notch passed in.
    /// </summary>
    private void SetFrameworkColor(Transform obj, byte quality)
    {
        UISlicedSprite sprite = obj.FindChild("BG").GetComponent<UISlicedSprite>();
        // The background tint comes from the gem quality; 0 gives the colour used for empty and
        // locked notches.
        sprite.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
    }


}
