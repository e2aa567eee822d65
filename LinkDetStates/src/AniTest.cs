using UnityEngine;

public class AniTest : MonoBehaviour {
    
    public GameObject subject;
    
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Keys act on release: P plays, S hides, R shows subject; subject must be assigned.
		if (Input.GetKeyUp(KeyCode.P)) {
			subject.animation.Play();
		}	
        if (Input.GetKeyUp(KeyCode.S))
        {
            NGUITools.SetActive(subject, false);
        }
        if (Input.GetKeyUp(KeyCode.R))
        {
            NGUITools.SetActive(subject, true);
        }
	}
}
