/*
 * Tilts and zooms the object along the line from a garage camera to the world origin.
 * UpdateRoomDir caches that line (m_Dir) and a horizontal axis at right angles to it
 * (m_RoomRotDir), choosing the camera by the garage UI state. InView tweens to a 2-degree tilt one
 * unit back along m_Dir, and only when that tween ends does InFinish turn on input. Update then
 * maps vertical drag to a tilt of 0 to 20 degrees, and pinch or scroll wheel to a distance of -1.5
 * to 0 along m_Dir. OutView turns input off and tweens back to the origin, and both view calls are
 * passed on to m_CarRot.
 */
using UnityEngine;

public class CarAngle : MonoBehaviour {

	private const float m_MinDistance = -1.5f;
	private const float m_OrigRotAngle = 2.0f;
	private bool m_InView = false;
	public CarRot m_CarRot;
	public Collider validAreaCollider;
	private float m_Dist = 0f;
    private float m_PrevDist = 0;
    private float m_MousePrevFrameY = 0;
	private float m_Angle = 0f;
	private GameObject m_Camera;
	private Vector3 m_Dir = Vector3.zero;
	private Vector3 m_RoomRotDir = Vector3.zero;
	public void UpdateRoomDir()
	{
		if(ViewGarage.m_CurrentUIState == ViewGarage.UIState.Home)		
		{//车库Home
			m_Camera = Garage.m_CameraPos5;
		}
		else
		{//车库Employ
			m_Camera = Garage.m_CameraPos2;
		}
		m_Dir = (Vector3.zero - m_Camera.transform.position).normalized;
		Vector3 dir = new Vector3(m_Dir.x, 0f, m_Dir.z).normalized;
		// Turns the flattened direction about 90 degrees around Y, giving about (-dir.z, 0,
		// dir.x); for example dir (0,0,1) gives about (-1,0,0), a level axis across the view for
		// the tilt.
		m_RoomRotDir = new Vector3(dir.x * Mathf.Cos(Mathf.PI/2)-dir.z * Mathf.Sin(Mathf.PI/2),
			                      0f,
			                      dir.x * Mathf.Sin(Mathf.PI/2)+dir.z * Mathf.Cos(Mathf.PI/2));
	}

	void Start () {
		UpdateRoomDir();
	}

	#region UI interface
	private void InView()
	{
		UpdateRoomDir();

		// Negative distances move the object from the origin toward the camera, since the position
		// is always m_Dir * m_Dist.
		m_Dist = -1.0f;
		m_CarRot.InView();
		// Input stays off until the tween ends, because InFinish is what sets m_InView and resets
		// m_Angle to the tween's own 2-degree target.
		TweenRotation.Begin(gameObject, 0.2f, Quaternion.AngleAxis(m_OrigRotAngle, m_RoomRotDir)).onFinished = InFinish;
		TweenPosition.Begin(gameObject, 0.2f, m_Dir * m_Dist);
	}

	private void InFinish(UITweener tween)
	{
		EnableCarRot();
		m_Angle = m_OrigRotAngle;
	}

	private void OutView()
	{
		DisableCarRot();
		m_CarRot.OutView();
		TweenRotation.Begin(gameObject, 0.2f, Quaternion.identity);
		TweenPosition.Begin(gameObject, 0.2f, Vector3.zero);
	}

	public void EnableCarRot()
	{
		m_InView = true;
	}

	public void DisableCarRot()
	{
		m_InView = false;
	}

    public Vector2 touchDelta
    {
        get
        {
            UICamera.MouseOrTouch mouse = UICamera.currentTouch;
            // Returns a delta only when the current touch has no current object under it;
            // otherwise, or with no touch, it returns zero.
            if (mouse != null && mouse.current == null)
            {
                return mouse.delta;
            }
            return Vector2.zero;
        }
    }
	#endregion

	void Update () {
		if (m_InView)
		{
			if(UICamera.currentInputDelta!=Vector2.zero)
			{
				// Dragging upward lowers the tilt at half a degree per unit of vertical input
				// delta.
				m_Angle -= UICamera.currentInputDelta.y * 0.5f;
			}
			m_Angle = Mathf.Clamp(m_Angle, 0.0f, 20f);
            Quaternion q = Quaternion.AngleAxis(m_Angle, m_RoomRotDir);
            transform.rotation = q;


			#region 摄像机缩放
			// Two touches pinch-zoom here; the scroll wheel zooms in the branch below.
			if (Input.touchCount == 2) {
				Touch touchZero = Input.GetTouch(0);
				Touch touchOne = Input.GetTouch(1);
				float distance=(touchZero.position-touchOne.position).magnitude;
				// On the frame either finger lands, m_PrevDist still holds an old gap, so the
				// change is skipped and only the new gap is recorded.
				if (touchZero.phase != TouchPhase.Began && touchOne.phase != TouchPhase.Began) {
					// Fingers moving apart make the value more negative, which moves the object
					// toward the camera; scaling by frame time keeps the zoom rate steady across
					// frame rates.
					m_Dist += (m_PrevDist - distance) * Time.deltaTime;
				}
				m_Dist=Mathf.Clamp(m_Dist, m_MinDistance, 0.0f);
				m_PrevDist=distance;
				transform.position = m_Dir * m_Dist;
            } else if (Input.GetAxis("Mouse ScrollWheel") != 0f) {
				// Scrolling forward (positive axis) moves toward the camera, clamped to the same
				// -1.5 to 0 range as the pinch.
				m_Dist = Mathf.Clamp(m_Dist - Input.GetAxis("Mouse ScrollWheel"), m_MinDistance, 0.0f);
				transform.position = m_Dir * m_Dist;
            }
            #endregion
        }
	}
}
