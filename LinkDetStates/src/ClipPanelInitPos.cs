/*
 * Puts a scrolling panel back at a configured start: stops its drag spring, sets its local x/y and
 * the x/y of its clip range, and keeps z, width and height.
 */
using UnityEngine;

public class ClipPanelInitPos : MonoBehaviour {

	public UIPanel m_setPanel;
	public float m_fInitPosX;
	public float m_fInitPosY;
	public float m_fInitClipX;
	public float m_fInitClipY;
	private void Awake()
	{

	}
	public void SetClipPanelInit()
	{
		m_setPanel.GetComponent<UIDraggablePanel>().DisableSpring();
		m_setPanel.transform.localPosition = new Vector3(m_fInitPosX, m_fInitPosY, m_setPanel.transform.localPosition.z);
		m_setPanel.clipRange = new Vector4(m_fInitClipX,m_fInitClipY,m_setPanel.clipRange.z,m_setPanel.clipRange.w);
	}
}
