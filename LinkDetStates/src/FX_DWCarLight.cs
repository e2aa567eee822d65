using UnityEngine;

public class FX_DWCarLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("Car light");
	}
	
	// Update is called once per frame
	void Update () {
		// Pressing P plays the glow for testing.
		if(Input.GetKeyDown(KeyCode.P)){
			Debug.Log("Play fx light");
			PlayFXlight();	
			
		}
	}
	
	public void PlayFXlight(){
		
		// Only direct children named CarGlow are searched.
		foreach(Transform child in this.transform){
			if(child.gameObject.name == "CarGlow"){
				if(child.gameObject.animation != null){
					child.animation.Play();		
				}
		
			}	
		}
		
	}
}
