using UnityEngine;

public class UISelectTheHall_Eff : MonoBehaviour {
	
	public string m_AniName;
	public float m_timer;
	public bool m_isPlay=false;
	
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	
	public void MouseEnter(){
		// Playing at speed -1 on exit runs the same clip backwards to undo the highlight.
		animation[m_AniName].speed=1.0f;
		Debug.Log("hight Light!!");
		animation.Play(m_AniName);	
	}
	
	
	public void MouseExit(){
		Debug.Log("Close ligh!!");
		animation[m_AniName].speed=-1.0f;
		animation.Play(m_AniName);
	}
	
}
