/*
 * On P, saves a screenshot named after m_car, after setting a 640x550 window at start.
 */
using UnityEngine;

public class ZmTool_shot : MonoBehaviour {
	
	public Transform m_car;
	
	private string m_name;
	private string imagePath;
	
	
	// Use this for initialization
	void Start () {
		Screen.SetResolution (640,550,false);
		m_name=m_car.name;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.P)){
			Shot();
		}


	}
	
	void Shot(){
		// A relative name, so in the editor the file lands in the project folder.
		Application.CaptureScreenshot(m_car.name+".png");
		imagePath = Application.dataPath;
		imagePath = imagePath.Replace("/Assets", "");

		Debug.Log("Shot ok!");
		
	}
	
}
