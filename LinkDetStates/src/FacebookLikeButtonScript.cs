using UnityEngine;

public class FacebookLikeButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Debug.Log("start ... ");
		FacebookLikeButton.Initialize(100, 100, 400, 240);
		FacebookLikeButton.SetGoButtonText("GO");
		FacebookLikeButton.Show("hahaah\n goto our fan page !!!!", "https://facebook.com/examplefanpage");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
