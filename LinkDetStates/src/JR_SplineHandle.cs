/*
 * Shows one tangent handle of a spline node in the editor. It finds its node on its parent object.
 * While that node allows debug drawing, it draws a cube scaled by the debug options at its own
 * transform and a line back to the node.
 */
using UnityEngine;

[ExecuteInEditMode]
public class JR_SplineHandle :  MonoBehaviour
{
	private JR_SplineNode m_attachNode;

	private void Start()
	{
		SetAttachNode();
	}	
	
	public void OnDrawGizmos()
	{
		if (m_attachNode == null)
		{
			SetAttachNode();	
		}
		
		if (m_attachNode == null || m_attachNode.CanDrawGizmo() == false)
			return;
		
		MyOnDrawGizmos();
	}

	public void MyOnDrawGizmos()
	{
		if (m_attachNode == null)
		{
			SetAttachNode();	
		}
	
		Gizmos.color = m_attachNode.AttachSpline.SplineColor;
		
		Matrix4x4 oldmat = Gizmos.matrix;
		// Draws the cube in the handle's own space, so the cube follows the handle's rotation and
		// scale.
		Gizmos.matrix = Matrix4x4.TRS(this.transform.position,this.transform.rotation,this.transform.localScale);
		Gizmos.DrawCube(Vector3.zero * 0.2f,Vector3.one * 0.4f * m_attachNode.AttachSpline.m_optionDebug.m_gizmoScale);
		Gizmos.matrix = oldmat;
		
		Color color = Color.white;
		color.a = m_attachNode.AttachSpline.SplineColor.a;
		Gizmos.color = color;
		Gizmos.DrawLine(m_attachNode.NodePosition,this.transform.position);
	}

	private void SetAttachNode()
	{
		// Expects the handle to be a direct child of its node; if the parent has no JR_SplineNode,
		// the field stays null.
		m_attachNode = transform.parent.GetComponent<JR_SplineNode>();
	}

	public JR_SplineNode AttachNode
	{
		get{return m_attachNode;}
		set{m_attachNode = value;}
	}
}
