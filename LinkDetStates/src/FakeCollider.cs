/*
 * Holds box descriptions, each an offset and an extent, plus a display flag; the component has no
 * behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class FakeColliderDesc
{
	public Vector3 Offset;

	public Vector3 Extent;
}
public class FakeColiderBox : MonoBehaviour
{
	public FakeColliderDesc[] ColliderArray;

	[HideInInspector]
	public bool ShowFakeCollider = true;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
