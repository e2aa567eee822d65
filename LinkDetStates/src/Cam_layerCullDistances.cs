/*
 * Sets camera cull distances for layers 17 to 19 at start; zero on other layers means the far clip
 * plane applies.
 */
using UnityEngine;

public class Cam_layerCullDistances : MonoBehaviour {
	public int DisFar=300;
	public int DisMid=150;
	public int DriftCar=260;
	// Use this for initialization
	void Start () {	
		float[] layerDistance=new float[32];
		layerDistance[17]=DisFar;
		layerDistance[18]=DisMid;
		layerDistance[19]=DisMid;
		camera.layerCullDistances=layerDistance;
	}
	

}
