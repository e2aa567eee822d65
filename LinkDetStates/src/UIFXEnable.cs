/*
 * Hides m_Obj's hierarchy whenever this component is enabled; EnableObj shows it again.
 */
using UnityEngine;

public class UIFXEnable : MonoBehaviour {

	public Transform m_Obj;			

	
	void OnEnable () 
	{
		m_Obj.gameObject.SetActiveRecursively(false);
	}

	void Update () 
	{
		
	}
	
	public void EnableObj()
	{
		m_Obj.gameObject.SetActiveRecursively(true);
	}
}
