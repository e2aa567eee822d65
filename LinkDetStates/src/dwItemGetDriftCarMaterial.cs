/*
 * Fills one drift-station entry with its car icon, station type label and title, and marks it open
 * or closed. Init reads the station config by type and index; a missing config leaves every widget
 * untouched.
 */
using UnityEngine;

public class dwItemGetDriftCarMaterial : MonoBehaviour
{
	public UITexture   m_spriteCarIcon;
	public UILabel     m_labelstationType;
	public UILabel     m_labelStationTitle;
	public UISprite    m_spriteOpenSign;
	
	[HideInInspector]
	public int m_stationIndex;
	[HideInInspector]
	public Protocol.ENMDRIFTSTATIONTYPE m_stationType = Protocol.ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_ELITE;
    
    //索引与类型
    public void Init(Protocol.ENMDRIFTSTATIONTYPE _type, int _stationIndex)
    {
        m_stationType = _type;
        m_stationIndex = _stationIndex;
        
        //赛车索引
        Protocol.SingleDStationCfg singleCfg = dwStationCfg.GetSingleStationCfg(_type, _stationIndex);
        
        if (singleCfg != null)
        {
        	//赛车ICON
        	string sSpriteResPath = "UI/ID_dwCar/" + singleCfg.dwPictureID;
            // The icon is loaded from Resources by picture ID and resized to its native pixel
            // size.
            m_spriteCarIcon.mainTexture = Resources.Load(sSpriteResPath) as Texture2D;
            m_spriteCarIcon.MakePixelPerfect();
            
            //类型标签
            if(_type == Protocol.ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_NORMAL)
            {
            	// Only normal and elite stations set the type label.
            	m_labelstationType.text = Localization.instance.Get("dwNormalStation");
            }
            else if (_type == Protocol.ENMDRIFTSTATIONTYPE.ENMDRIFTSTATIONTYPE_ELITE)
            {
            	m_labelstationType.text = Localization.instance.Get("dwEliteStation");
            }
            
            //赛车名称Title
            m_labelStationTitle.text = StringUtility.UTF8BytesToString(ref singleCfg.szTitle);
            
            
            if (dwStationCfg.IsStationOpened(_type, _stationIndex))
            {
            	m_spriteOpenSign.spriteName = "DP_IconOpen";
            }
            else
            {
            	m_spriteOpenSign.spriteName = "DP_IconClose";
            	// Closed stations also lose their collider, so the entry cannot be clicked; this
            	// needs a Collider on the same GameObject.
            	gameObject.GetComponent<Collider>().enabled = false;
            }
        }
    }
}
