/*
 * Plays one shared enable animation on a chosen part and resets the add and rim colours of six
 * parts to a default colour.
 */
using UnityEngine;

public class FX_MechBooth : MonoBehaviour {
		
	public const int maxParts = 6;	
	
	public Transform[] m_objList;
	public AnimationClip m_EnableAni;
	public Color m_defaultColor=new Color(3.0f/255,2.0f/255.0f,72.0f/255.0f);		
	
	
	public void ChangeColor(int id){
		
		// Ids at or past the array length, negative, or above 5 do nothing; StopAll halts other
		// clips on that part first.
		if(m_objList.Length>id){
			switch(id){
				case 0:
					m_objList[0].animation.Play(m_EnableAni.name,PlayMode.StopAll);
					break;
				case 1:
					m_objList[1].animation.Play(m_EnableAni.name,PlayMode.StopAll);
					break;
				case 2:	
					m_objList[2].animation.Play(m_EnableAni.name,PlayMode.StopAll);
					break;
				case 3:
					m_objList[3].animation.Play(m_EnableAni.name,PlayMode.StopAll);
					break;
				case 4:
					m_objList[4].animation.Play(m_EnableAni.name,PlayMode.StopAll);
					break;
				case 5:
					m_objList[5].animation.Play(m_EnableAni.name,PlayMode.StopAll);
					break;
				default:
					break;
			}
		}
		
		
		
	}
	
	public void ChangeToDefaultColor(){
		
		// Needs at least six parts assigned; only the first six are reset.
		if(maxParts<=m_objList.Length){
			for(int i =0;i<maxParts;++i){
				m_objList[i].renderer.material.SetColor("_AddColor",m_defaultColor);
				m_objList[i].renderer.material.SetColor("_RimColor",m_defaultColor);
			}
		}
		
	}
	
	
}
