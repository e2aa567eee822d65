/*
 * Popup, created by MenuLvDetail, that describes a car or award item. Init builds one icon from
 * m_CarIcon under m_IconRoot and fills the name and description from localization keys built from
 * the ID. For drift cars it also sets the car type sprite. Clicking the icon destroys the whole
 * popup.
 */
using UnityEngine;
using SSRes;
using System;
using Protocol;

/// <summary>
/// 关卡详情车子列表货关卡奖励物品的悬浮窗口
/// </summary>
public class dwCarTips : MonoBehaviour
{
    #region 挂点
    //车子物品挂点
    public GameObject m_CarIcon;
    //图标
    public Transform m_IconRoot;
    //说明
    public UILabel m_Tips;
    //车子类型
    public UISprite m_CarType;
    //车子名称
    public UILabel m_ItemName;
    #endregion

    public void Init(UInt32 _carID, THINGTYPE _type, int _itemLevel = 0, byte _qualityLevel = 0)
    {
        GameObject inst = UnityEngine.Object.Instantiate(m_CarIcon) as GameObject;
        inst.transform.parent = m_IconRoot;
        inst.transform.localScale = Vector3.one;
        inst.transform.localPosition = Vector3.zero;
        // The level and quality shown come from the caller; award tips pass neither and get 0 for
        // both.
        inst.GetComponent<dwItem>().InitItem(_carID, _type, 0, _itemLevel, false, _qualityLevel);
        UIButtonMessage uibm = inst.GetComponent<UIButtonMessage>();
        if(uibm)
        {
            uibm.target = gameObject;
            // Clicking the icon sends OnCloseTips to this popup, which is how it is dismissed.
            uibm.functionName = "OnCloseTips";
        }

		if (m_ItemName) {
			m_ItemName.text = Localization.instance.Get ("Thing_Name_" + _carID);
		}

		if (m_Tips) {
			m_Tips.text = Localization.instance.Get ("dwTrunkItemDesc_" + _carID);
		}
        // Non-car items hide the type sprite. A car without a base config keeps the sprite set on
        // the prefab.
        if(_type != THINGTYPE.THINGTYPE_DRIFT_CAR)
        {
            m_CarType.gameObject.SetActiveRecursively(false);
        }
        else
        {
            DriftCarBase card = dwDriftCarCfg.GetDriftCarBase(_carID);
            if (card != null)
            {
                m_CarType.spriteName = "DP_IconType" + card.dwCarType.ToString();
                m_CarType.MakePixelPerfect();
            }
        }
    }

    void OnCloseTips()
    {
        GameObject.Destroy(this.gameObject);
    }
}
