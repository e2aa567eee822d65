/*
 * Builds a spline from an ordered list of node objects and answers queries by distance along it.
 * UpdateSpline checks every node for null, attaches any node without a spline to this one and
 * straightens its handles. It then builds one Bezier curve per consecutive node pair and sums
 * their lengths into the total, recording each node's cumulative distance. Queries turn a distance
 * into a curve index and a 0 to 1 fraction within that curve. In the editor, Update and the gizmo
 * pass rebuild the spline while debug drawing is on; during play it is built once in Start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes Start, Update and the gizmo callbacks also run in the editor, which lets node edits
/// reshape the spline without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class JR_Spline : MonoBehaviour
{
	public JR_SplineDebugOption	m_optionDebug;
	
	/// <summary>
	/// Sum of all curve lengths. It is 0 until UpdateLength runs, and every distance query compares
	/// against it.
	/// </summary>
	private float				m_fLength;

	public List<JR_SplineNode>	m_nodeOrder;	
	
	/// <summary>
	/// Derived from m_nodeOrder: UpdateBezierArray clears and refills it, so anything stored here
	/// by hand is replaced.
	/// </summary>
	[HideInInspector]
	public List<JR_Curve>	m_curveArray;
	
	/// <summary>
	/// True only after every node passed the null check. OnDrawGizmos uses it to retry the build
	/// before drawing.
	/// </summary>
	private bool				m_bIsValid = false;
	
	/// <summary>
	/// Start is public, so this flag keeps its setup from running more than once.
	/// </summary>
	private bool				m_bIsStarted = false;
	
	public void Start()
	{
		if (m_bIsStarted == true)
			return;
		
		m_bIsStarted = true;
		
		if (m_curveArray == null)
			m_curveArray = new List<JR_Curve>();
		
		m_curveArray.Clear();
		UpdateSpline();
	}
	
	public void Update()
	{
		if (CanDrawGizmo() == false)
			return;
		
		// During play the spline is not rebuilt each frame, so only edit-mode changes are picked
		// up here.
		if (Application.isPlaying == true)
			return;

		UpdateSpline();			
	}	

	private void UpdateSpline()
	{
		
		// Stays false if a null node aborts the loop, so no curves are built from an incomplete
		// node list.
		m_bIsValid = false;
		
		for (int index = 0; index < m_nodeOrder.Count; index++)
		{
			if (m_nodeOrder[index] == null)
			{
				Debug.LogError(this.name + " Node Order contain some None or Null node");	
				return;
			}
			if (m_nodeOrder[index].AttachSpline == null)
			{
				m_nodeOrder[index].AttachSpline = this;	
			}
			
			m_nodeOrder[index].UpdateNode();
		}
		
		m_bIsValid = true;
	
		UpdateBezierArray();
		UpdateLength();
	}

	
	
	private void OnDrawGizmos()
	{
		if (CanDrawGizmo() == false)
			return;
		
		if (m_bIsValid == false)
		{
			UpdateSpline();
		}
	
		if (m_bIsValid)
			MyOnDrawGizmos();
	}

	
	public void MyOnDrawGizmos()
	{
		// Rebuilds the curves on every draw, so the gizmo follows handle edits made since the last
		// UpdateSpline.
		UpdateBezierArray();
		DrawSpline();
	}	
	
	public virtual bool CanDrawGizmo()
	{
		return m_optionDebug.m_bDrawDebug;
	}
	
	public virtual Color SplineColor
	{
		get{return m_optionDebug.m_mainColor;}
		set{m_optionDebug.m_mainColor = value;}
	}
	
	private void DrawSpline()
	{
		Color color = SplineColor;
		// Forces the drawn line to be opaque whatever alpha the debug colour has.
		color.a = 1f;
		Gizmos.color = color;
		if (m_curveArray == null)
		{
			m_curveArray = new List<JR_Curve>();
		}
		
		for (int index = 0; index < m_curveArray.Count; index++)
		{
			m_curveArray[index].Draw();
		}
	}
	
	private void UpdateLength()
	{
		m_fLength = 0;
		
		if (m_nodeOrder == null || m_nodeOrder.Count <= 0)
			return;
		
		// Curve i ends at node i+1, so each node gets the running total of the curves before it;
		// for example, curve lengths 3 and 5 give nodes 0, 3 and 8.
		m_nodeOrder[0].LengthPositionOnSpline = 0f;
		
		for (int index = 0; index < m_curveArray.Count; index++)
		{
			m_fLength += m_curveArray[index].Length;
			m_nodeOrder[index + 1].LengthPositionOnSpline = m_fLength;
		}
	}
	
	private void UpdateBezierArray()
	{
		if (m_curveArray == null)
		{
			m_curveArray = new List<JR_Curve>();
		}
		
		m_curveArray.Clear();
		
		// One curve per adjacent node pair: n nodes give n-1 curves, and fewer than two nodes give
		// none.
		while (m_curveArray.Count < m_nodeOrder.Count - 1)
		{
			int idCurve = m_curveArray.Count;
			
			Vector3 n0 = m_nodeOrder[idCurve].NodePosition;
			Vector3 n1 = m_nodeOrder[idCurve + 1].NodePosition;
			
			// Each curve leaves a node through that node's front handle and enters the next node
			// through its back handle.
			Vector3 n0handle = m_nodeOrder[idCurve].HandleFrontPosition;
			Vector3 n1handle = m_nodeOrder[idCurve + 1].HandleBackPosition;
			
			Vector3 rn0 = m_nodeOrder[idCurve].NodeNormal;
			Vector3 rn1 = m_nodeOrder[idCurve + 1].NodeNormal;
			
			m_curveArray.Add(new JR_CurveBezier(n0, n0handle, n1, n1handle, rn0, rn1));
			m_curveArray[m_curveArray.Count - 1].UpdateLength();
		}
		
		UpdateLength();
	}
	
	/// <summary>
	/// Maps a distance to a curve index (out) and the fraction of that curve covered. A distance at
	/// or below 0 gives curve 0 at 0, and one at or above the total gives the last curve at 1.
	/// Otherwise curve lengths are added until they reach the distance, and the last curve added is
	/// chosen; for example, lengths 3 and 5 with distance 4 give index 1 and fraction (4-3)/5 =
	/// 0.2.
	/// </summary>
	private float GetSubLengthCoef(float _length, out int index)
	{
		if (m_curveArray == null)
		{
			UpdateSpline();
		}
		float fsegmentCoef = 0f;
		index = 0;
		
		if (_length <= 0)
		{
			index = 0;
			fsegmentCoef = 0f;
		}
		else if (_length >= m_fLength)
		{
			index = m_curveArray.Count - 1;
			fsegmentCoef = 1f;
		}
		else
		{
			float len = 0;
			index = 0;
			while (len < _length)
			{
				len += m_curveArray[index].Length;
				index++;
			}
			
			index--;
			
			float segmentLength = m_curveArray[index].Length;
			len -= segmentLength;
			fsegmentCoef = (_length - len) / (segmentLength);
		}
		
		return fsegmentCoef;
	}
	
	public Vector3 GetPositionAtLengthPoint(float _length)
	{
		int id = 0;
		float segmentCoef = GetSubLengthCoef(_length, out id);
		return m_curveArray[id].GetWorldPostionAtCoef(segmentCoef);
	}
	
	public Vector3 GetNormalAtLengthPoint(float _length)
	{
		int id = 0;
		float segmentCoef = GetSubLengthCoef(_length, out id);
		return m_curveArray[id].GetWorldNormalAtCoef(segmentCoef);
	}
	
	/// <summary>
	/// The walk stops with index one past the curve that holds the distance, which is that curve's
	/// end node; with lengths 3 and 5 and distance 4 it returns node 2. At 0 it gives node 1.
	/// </summary>
	public Vector3 GetNextNodePositionAtLengthPoint(float _length)
	{		
		int index = 0;
		if (_length <= 0)
		{
			index = 1;
		}
		else if (_length >= m_fLength)
		{
			index = m_nodeOrder.Count - 1;
		}
		else
		{
			float len = 0;
			index = 0;
			while (len < _length)
			{
				len += m_curveArray[index].Length;
				index++;
			}
		}

		return m_nodeOrder[index].NodePosition;
	}
	
	/// <summary>
	/// Same walk, then one step back to the start node of the curve; at or past the total it gives
	/// the second-to-last node.
	/// </summary>
	public Vector3 GetPreviousNodePositionAtLengthPoint(float _length)
	{
		int index = 0;
		if (_length <= 0)
		{
			index = 0;
		}
		else if (_length >= m_fLength)
		{
			index = m_nodeOrder.Count - 2;
		}
		else
		{
			float len = 0;
			while (len < _length)
			{
				len += m_curveArray[index].Length;
				index++;
			}
			
			index--;
		}
		
		return m_nodeOrder[index].NodePosition;
	}

	/// <summary>
	/// A negative maximum means searching to the end of the spline. The search returns a 0 to 1
	/// fraction, which is scaled back to a distance for the lookup.
	/// </summary>
	public Vector3 GetNearestSplinePosition(Vector3 _vPosition, float _fStartStep, int _nbPass,float _fMinSplinePosition, float _fMaxSplinePosition)
	{
		if (_fMaxSplinePosition < 0f)
			_fMaxSplinePosition = Length;
		
		float fSplineCoef = GetNearestSplineCoef(_vPosition,_fStartStep,_nbPass,_fMinSplinePosition, _fMaxSplinePosition);
		return GetPositionAtLengthPoint(fSplineCoef * Length);
	}

	public Vector3 GetNearestSplinePosition(Vector3 _vPosition)
	{
		// Defaults are a start step of 200, 10 refinement passes and the full length as the search
		// range.
		return GetNearestSplinePosition(_vPosition,200f,10,0f,-1f);
	}

	/// <summary>
	/// Central difference: samples the spline 0.001 distance units ahead and behind (eps is that
	/// offset as a fraction of Length) and normalizes the difference. Near either end the missing
	/// side falls back to _splinePoint, which makes the difference one-sided.
	/// </summary>
	public Vector3 GetTangentAtCoef(float _fCoef, Vector3 _splinePoint)
	{
		Vector3 vpointAvant = _splinePoint;
		Vector3 vpointArriere = _splinePoint;
		
		float eps =0.001f / Length;
		if (_fCoef <= 1.0f - eps)
			vpointAvant =  GetPositionAtLengthPoint((_fCoef + eps) * Length);
		if (_fCoef > 0.0f + eps)
			vpointArriere = GetPositionAtLengthPoint((_fCoef - eps) * Length);	
		
		Vector3 vResult =  (vpointAvant - vpointArriere);
		vResult.Normalize();
		
		return vResult;
	}
	
	public Vector3 GetTangentAtCoef(float _fCoef)
	{
		return GetTangentAtCoef(_fCoef,GetPositionAtLengthPoint(_fCoef * Length));
	}
	
	/// <summary>
	/// Coarse-to-fine search over distance. Each pass halves the step, samples from the current
	/// minimum to the current maximum, keeps the sample with the smallest squared distance, and
	/// then narrows the window to one step on either side of it, clamped to 0..Length. The first
	/// step is at most a third of the maximum; for example, Length 300 and start step 200 give
	/// about 100, so the first pass samples every 50.
	/// </summary>
	public float GetNearestSplineCoef(Vector3 _vPosition, float _fStartStep, int _nbPass, float _fMinSplinePosition, float _fMaxSplinePosition)
	{
		if (_fMaxSplinePosition < 0f)
			_fMaxSplinePosition = Length;
		
		float fKeepLengthPoint = 0f;
		float fCurrentMinLengthPoint = _fMinSplinePosition;
		float fCurrentMaxLengthPoint = _fMaxSplinePosition;
		float fStep = Mathf.Min(_fStartStep , _fMaxSplinePosition * 0.33333f);

		for (int i = 0; i < _nbPass; i++)
		{
			fStep *= 0.5f;
			float fLP = fCurrentMinLengthPoint;
			Vector3 point = GetPositionAtLengthPoint(fLP);
			float dmin = (point - _vPosition).sqrMagnitude;
			fKeepLengthPoint = fLP;
			fLP = fCurrentMinLengthPoint;
			while (fLP < fCurrentMaxLengthPoint)
			{
				point = GetPositionAtLengthPoint(fLP);
				float dist = (point - _vPosition).sqrMagnitude;
				if (dist < dmin)
				{
					dmin = dist;
					fKeepLengthPoint = fLP;
				}
				
				fLP += fStep;
			}
			fCurrentMinLengthPoint = Mathf.Clamp(fKeepLengthPoint - fStep,0f, Length);
			fCurrentMaxLengthPoint = Mathf.Clamp(fKeepLengthPoint + fStep,0f, Length);
		}
		
		return fKeepLengthPoint / Length;
	}
	
	public float GetNearestSplineCoef(Vector3 _vPosition)
	{
		return GetNearestSplineCoef(_vPosition ,Length ,10,0f,-1f);
	}
	
	public float Length
	{
		get{return m_fLength;}
	}
}
