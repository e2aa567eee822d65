using UnityEngine;

public class NssUIEventReceiver : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnButtonClick(UIButton uiButton)
    {
		// Ignores clicks delivered with no button.
		if(uiButton!=null)
			Debug.Log("OnButtonClick: "+gameObject.name+","+uiButton.name);
    }
}
