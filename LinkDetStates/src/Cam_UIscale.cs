/*
 * Scales the camera's field of view up on screens taller in aspect than 960x640; others keep it.
 */
using UnityEngine;

public class Cam_UIscale : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		int width = 960;
		int height = 640;
		int device_height;
		if (((System.Convert.ToSingle (Screen.height) / Screen.width) > (System.Convert.ToSingle (height) / width))) {
			// E.g. 1024x768: 960/1024*768 = 720, scale 720/640 = 1.125.
			device_height = Mathf.RoundToInt(System.Convert.ToSingle (width) / Screen.width * Screen.height);
		} else {
			device_height = height;
		}
		Camera c=this.GetComponent<Camera>();
		float scale =System.Convert.ToSingle (device_height / 640f);
		c.fieldOfView *= scale;
		
	}

}
