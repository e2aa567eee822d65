/*
 * Spins each listed transform every frame about its local axes by its axis vector times speed
 * times frame time.
 */
using UnityEngine;

public class FX_CelestialBodyRotation : MonoBehaviour {
	
	public PlanetPro[] m_PlanetList;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		foreach(PlanetPro temp in m_PlanetList){		
			RotateBall(temp.m_Planet,temp.m_RotateSpeed,temp.m_Vector3);
		}
		
	}
	
	void RotateBall(Transform _obj,float _speed,Vector3 _vec3){				
		// E.g. axis (0,90,0) at speed 0.5 turns 45 degrees per second.
		_obj.transform.Rotate (_vec3*Time.deltaTime*_speed,Space.Self);
	}
}

[System.Serializable]
public class PlanetPro{
	public Transform m_Planet;
	public float m_RotateSpeed=0.5f;
	public Vector3 m_Vector3;
}
