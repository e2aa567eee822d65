using UnityEngine;

public class UIFXWidget : MonoBehaviour {
	public Vector2 m_SpeedXY;
	public Vector2 m_TilingXY;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Offset grows with total time, so the texture scrolls at a constant speed; tiling is
		// applied every frame so inspector changes show live.
		float OffsetX = Time.time * m_SpeedXY.x;
		float OffsetY = Time.time * m_SpeedXY.y;
		renderer.material.mainTextureScale = m_TilingXY;
		renderer.material.mainTextureOffset = new Vector2(OffsetX, OffsetY);
	}
}
