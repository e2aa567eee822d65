using UnityEngine;

public class SkyBox : MonoBehaviour {
	
	public GameObject m_Cam;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(m_Cam!=null){
			// The sky follows the camera on X and Z but stays fixed at Y 0.
			transform.position=new Vector3(m_Cam.transform.position.x,0.0f,m_Cam.transform.position.z);
		}
		
	}
}
