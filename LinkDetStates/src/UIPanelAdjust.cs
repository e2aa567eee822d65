using UnityEngine;

/// <summary>
/// Runs in the editor as well, so the inspector values are applied while editing.
/// </summary>
[ExecuteInEditMode]
public class UIPanelAdjust : MonoBehaviour {
	public float centerX;
	public float sizeX;
	public float objectX;

	public UIPanel panel;
	
	// Use this for initialization
	void Awake () {
		panel = GetComponent<UIPanel>();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Every frame, the horizontal clip centre and size and the local x are overwritten from
		// the fields, so changes made elsewhere do not last.
		if( panel != null && panel.clipping != UIDrawCall.Clipping.None )
		{
			// control the panel clipping size
			Vector4 clip = panel.clipRange;
			clip.x = centerX;
			clip.z = sizeX;
			panel.clipRange = clip;
			
			// control the obj's position
			Vector3 pos = this.transform.localPosition;
			pos.x = objectX;
			this.transform.localPosition = pos;
			
		}
	}
}
