/*
 * Advances a dialog each time goOnMoveNext is called. While a TypewriterEffect is still on the
 * "Content" child, a call shows the full text at once and removes the effect. The next call hides
 * the dialog if dismiss is set and then fires onFinished.
 */
using UnityEngine;

public class DlgOnMoveNext : MonoBehaviour {

	public delegate void OnFinished();
	public OnFinished onFinished;
	public bool dismiss;

	// Use this for initialization
	void Start () {
		// Start forces dismiss to true, replacing any value set in the inspector.
		dismiss = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void goOnMoveNext()
	{
		Transform trans = transform.FindChild ("Content");
		TypewriterEffect effect = null;
		if (trans != null) {
			effect = trans.GetComponent<TypewriterEffect> ();
		}
		if (effect != null) {
			// The "Content" child must also carry a UILabel, or this throws.
			UILabel label = trans.GetComponent<UILabel>();
			label.text = effect.mText;
			DestroyImmediate(effect);
            if (UserTutorialView.currentUITutor != UserTutorialView.UITutor.NONE)
            {
                GameObject discountBtn = GameObject.Find("discountBtn");
                if (discountBtn != null)
                    discountBtn.SetActive(false);
            }
		}
		else
		{
			if(dismiss)
				gameObject.SetActive (false);
		
			if (onFinished != null) {
				onFinished ();
			}
		}
	}
}
