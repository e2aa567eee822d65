/*
 * Turns this object every frame so it faces along the camera's view, using a chosen camera-space
 * axis as its up direction.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	private Camera referenceCamera;
	public bool reverseFace = false;
	public enum Axis { up, down, left, right, forward, back };
	public Axis axis = Axis.up;
	
	public Vector3 GetAxis (Axis refAxis)
	{
		switch (refAxis) 
		{
		case Axis.down:
			return Vector3.down;
		case Axis.forward:
			return Vector3.forward;
		case Axis.back:
			return Vector3.back;
		case Axis.left:
			return Vector3.left;
		case Axis.right:
			return Vector3.right;
		default :
			return Vector3.up;
		}
	}
	
	void Awake ()
	{
		if(!referenceCamera)
		{
			referenceCamera = Camera.main;
		}
	}
	
	void Update()
	{
		// The target is one unit along the camera's back vector, or its forward vector when
		// reverseFace is set. The object therefore aligns with the camera's orientation rather
		// than pointing at the camera's position.
		Vector3 targetPos = transform.position + referenceCamera.transform.rotation * (reverseFace ? Vector3.forward : Vector3.back);
		Vector3 targetOrientation = referenceCamera.transform.rotation * GetAxis(axis);		
		transform.LookAt (targetPos, targetOrientation);
	}	
}
