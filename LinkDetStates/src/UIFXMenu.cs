/*
 * Plays an entrance effect each time the object is enabled. The offset object jumps 250 units
 * right and tweens to x 0, y 0 over 0.18 seconds. The fade object turns transparent black, then
 * tweens to alpha 0.7.
 */
using UnityEngine;
using System.Collections;

public class UIFXMenu : MonoBehaviour {

	public Transform m_offsetObj;		
	public Transform m_fadeInObj;		
	public Transform[] m_UIFXBtnList;	
	
	
	void Start () 
	{
		
	}
	
	void OnEnable()
	{
		Entrance();
	}

	public void Entrance()
	{
		Debug.Log("call MenuIN");
		if (m_offsetObj != null)
		{
			StartCoroutine(OffsetEntry());
		}
		
		if (m_fadeInObj != null)
		{
			StartCoroutine(FadeIn());
		}
	}
	
	IEnumerator OffsetEntry()
	{
		m_offsetObj.transform.localPosition += new Vector3(2.5f*100, 0, 0);
		TweenPosition.Begin(m_offsetObj.gameObject, 0.18f, new Vector3(0, 0, m_offsetObj.transform.localPosition.z));
		yield return 0;
	}
	
	IEnumerator FadeIn()
	{
		m_fadeInObj.GetComponent<UISlicedSprite>().color = new Color(0,0,0,0);
		TweenAlpha.Begin(m_fadeInObj.gameObject, 0.01f, 0.7f);
		yield return 0;
	}

	/// <summary>
	/// Shows only the button at index ID; an out-of-range ID hides every button.
	/// </summary>
	public void ShowUIFXBtn(int ID)
	{
		for (int i = 0; i < m_UIFXBtnList.Length; i++)
		{
			m_UIFXBtnList[i].gameObject.SetActiveRecursively(false);
			if(i == ID)
			{
				m_UIFXBtnList[i].gameObject.SetActiveRecursively(true);
			}
		}
	}
}
