/*
 * Spins the object about the world Y axis from horizontal drag while enabled, with the spin speed
 * easing to zero after release. InView enables spinning and tweens to a 30-degree yaw at the
 * origin. OutView disables it and tweens back to zero yaw at the position captured in Start.
 */
using UnityEngine;

public class CarRot : MonoBehaviour {
	public float MaxSpeed = 250f;
    private bool m_InView = false;
    private float m_BeginTouchPosX = 0;
    private float m_Speed = 0;

	private Vector3 OriginPos;

    #region 外部调用的函数
	public void InView()
	{
		EnableCarRot();
        m_Speed = 0.0f;
		TweenRotation.Begin(gameObject, 0.2f, Quaternion.AngleAxis(30f, Vector3.up));
		TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
	}

	public void OutView()
	{
		DisableCarRot();
		TweenRotation.Begin(gameObject, 0.2f, Quaternion.AngleAxis(0f, Vector3.up));
		TweenPosition.Begin(gameObject, 0.2f, OriginPos);
	}

	public void EnableCarRot()
	{
		m_InView = true;
	}
	
	public void DisableCarRot()
	{
		m_InView = false;
	}
    #endregion

	// Use this for initialization
	void Start () {
		TweenRotation.Begin(gameObject, 0.2f, Quaternion.AngleAxis(0.0f, Vector3.up));

		// OutView tweens back to this position, which is captured once at startup.
		OriginPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_InView)
		{
            if (UICamera.currentInputDelta != Vector2.zero)
            {
                // Speed is replaced, not added to, on each frame with input: a drag of +5 gives
                // -50 degrees per second, clamped to plus or minus MaxSpeed.
                m_Speed = UICamera.currentInputDelta.x*-10;
            }
			m_Speed = Mathf.Clamp(m_Speed, -MaxSpeed, MaxSpeed);
			transform.Rotate(Vector3.up, m_Speed * Time.deltaTime);

			// Speed decays toward zero at rate 4 per second; at 60 frames per second that is about
			// 6.7 percent per frame.
			m_Speed = Mathf.Lerp (m_Speed, 0.0f, 4.0f*Time.deltaTime);
		}
	}
}
