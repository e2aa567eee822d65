/*
 * Shows one gem tooltip at a time. Create destroys any previous tip, loads the prefab from
 * Resources, parents it to the UI camera at z -100, and fills its sprite, name, description and
 * level from the id and level. OnClose tears down the tip only while it is still the one tracked
 * in m_instance.
 */
using UnityEngine;

public class MenuGemTip : MonoBehaviour {

	public UISprite m_GemSprite;
	public UILabel m_GemName;
	public UILabel m_GemLevel;
	public UILabel m_GemDesc;

	[HideInInspector]
	private static MenuGemTip m_instance = null;
	
	private uint m_id;
	private uint m_level;
	
	public static void Create(uint id, uint level) {
		ReleaseObject();
        Camera uiCamera = ssGame.UICamera;
        if (null == uiCamera)
            return;
        GameObject uiCameraObj = uiCamera.gameObject;
		if (null != uiCameraObj) {
			// 创建菜单容器
			GameObject go = Instantiate(Resources.Load("UI/Level/Elite/MenuGemTip")) as GameObject;
			if (null == go) {
				ssLogger.Log("MenuGemTip::Create -- Load resource failed!");
				return;
			}
			
			go.transform.parent = uiCameraObj.transform;
			go.transform.localPosition = new Vector3(0, 0, -100);
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
			
			go.SetActiveRecursively(true);
			
			
			m_instance = go.GetComponent<MenuGemTip>();
			if(null != m_instance) {
				m_instance.m_id = id;
				m_instance.m_level = level;
				
				m_instance.ShowGemTip();
			}
		}
	}
	
	private void ShowGemTip() {
		// Sprite names follow the treasure slot's "Big" plus show ID pattern. Name and description
		// keys come from the level, e.g. level 3 reads "EliteLevelGemName_3".
		m_GemSprite.spriteName = "Big" + m_id.ToString();
		m_GemName.text = Localization.instance.Get("EliteLevelGemName_" + m_level.ToString());
		m_GemDesc.text = Localization.instance.Get("EliteLevelGemDesc_" + m_level.ToString());
		m_GemLevel.text = m_level.ToString();
	}
	
	
	private static void ReleaseObject() {
		if(null != m_instance) {
			Destroy(m_instance.gameObject);
			m_instance = null;
		}
	}
	
	private void OnClose() {
		if(this == m_instance) {
			ReleaseObject();		
		}
	}
}
