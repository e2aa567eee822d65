/*
 * One control point of a spline. Its transform gives the position, the normal (up) and the tangent
 * axis (forward), and two child handle objects give the Bezier control points. The spline calls
 * UpdateNode before building curves; it projects both handles onto the forward axis, keeping the
 * front handle at least 0.1 ahead of the node and the back handle at least 0.1 behind. The spline
 * also attaches itself here and writes this node's distance along it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class JR_SplineNode : MonoBehaviour
{
	private JR_Spline	m_attachSpline;

	public JR_Spline AttachSpline
	{
		get{return m_attachSpline;}
		set{m_attachSpline = value;}
	}
	
	private float		m_fLengthPositionOnSpline;

	public float LengthPositionOnSpline
	{
		get{return m_fLengthPositionOnSpline;}
		set{m_fLengthPositionOnSpline = value;}
	}
	
	public Vector3 NodePosition
	{
		get{return transform.position;}
	}
	
	public Vector3 NodeNormal
	{
		get{return transform.up;}
	}
	
	private JR_SplineHandle m_handleFront;
	private JR_SplineHandle m_handleBack;
	
	public Vector3 HandleFrontPosition
	{
		get
		{
			if (m_handleFront == null)
			{
				InitHandles();	
			}
			return m_handleFront.transform.position;
		}
		
		set
		{
			if (m_handleFront == null)
			{
				InitHandles();	
			}
			m_handleFront.transform.position = value;
		}
	}

	public Vector3 HandleBackPosition
	{
		get
		{
			if (m_handleBack == null)
			{
				InitHandles();	
			}
			return m_handleBack.transform.position;

		}
		set
		{
			if (m_handleBack == null)
			{
				InitHandles();	
			}
			m_handleBack.transform.position = value;
		}
	}

	private void Start()
	{
		InitHandles();
	}

	public void UpdateNode()
	{
		if (m_handleFront == null || m_handleBack == null)
			InitHandles();
		
		// Projection drops any sideways offset, so the curve always leaves along forward; for
		// example, a front handle 2 ahead and 1 to the side moves to 2 ahead, and one at -0.5
		// moves to 0.1.
		float d = Vector3.Dot(HandleFrontPosition - NodePosition, transform.forward);
		d = Mathf.Max(d, 0.1f);
		HandleFrontPosition = NodePosition + transform.forward * d;
		
		float d2 = Vector3.Dot(HandleBackPosition - NodePosition, transform.forward);
		d2 = Mathf.Min(d2, -0.1f);
		HandleBackPosition = NodePosition + transform.forward * d2;
	}	
	
	private void InitHandles()
	{
		JR_SplineHandle[] handles = transform.GetComponentsInChildren<JR_SplineHandle>();
		// Needs at least two handle children; with fewer, both handle fields stay null. The first
		// handle goes to the front if it sits at or ahead of the node along forward, otherwise to
		// the back.
		if (handles.Length >= 2)
		{
			float d0 = Vector3.Dot(handles[0].transform.position - transform.position, transform.forward);
			if (d0 >= 0)
			{
				m_handleFront = handles[0];
				m_handleBack = handles[1];
			}
			else
			{
				m_handleFront = handles[1];
				m_handleBack = handles[0];
			}
		}

	}
	
	public void OnDrawGizmos()
	{
		if (m_attachSpline == null)
			return;
		
		if (CanDrawGizmo() == false)
			return;
		
		MyOnDrawGizmos();
	}

	public void MyOnDrawGizmos()
	{
		if (m_attachSpline == null)
			return;
		
		Gizmos.color = m_attachSpline.SplineColor;
		
		Gizmos.DrawSphere(NodePosition, m_attachSpline.m_optionDebug.m_gizmoScale * m_attachSpline.m_optionDebug.m_sphereScale);
		Gizmos.DrawLine(NodePosition, NodePosition + transform.up * 3f * m_attachSpline.m_optionDebug.m_gizmoScale);
	}	
	
	public bool CanDrawGizmo()
	{
		return m_attachSpline != null && m_attachSpline.CanDrawGizmo();
	}
}
