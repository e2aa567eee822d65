/*
 * Draws a black, tintable curtain over a 3 by 3 unit square centred on the origin, with a
 * rectangular hole where the window rectangle lies. Start takes or builds the mesh, and InitMesh
 * lays out a 4x4 vertex grid and its triangles once. After that, UpdateMesh runs every frame: it
 * clamps alpha and window, moves the vertices that depend on the window and writes alpha into the
 * material colour.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// With this attribute Update also runs in the editor, so the hole follows inspector edits outside
/// play mode.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class BlackOutCurtain : MonoBehaviour 
{

	/// The alpha
	public float alpha = 0.5f;

	/// The window
	public Rect window = new Rect(-0.5f, 0.5f, 1, 1);

	
	/// The triangles
	int[] triangles;
	/// The vertices
	Vector3[] vertices = new Vector3[16];
	/// The normals
	Vector3[] normals = new Vector3[16];
	/// The uvs
	Vector2[] uvs = new Vector2[16];
	/// The mesh
	Mesh theMesh;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		theMesh = GetComponent<MeshFilter>().sharedMesh;
		InitMesh();
	}

	/// <summary>
	/// Updates the vertices.
	/// </summary>
	void UpdateVertices()
	{
		// Corners 0, 3, 12 and 15 never depend on the window, so they keep the values InitMesh
		// wrote.
		vertices[1] = new Vector3(window.x, 1.5f, 0);
		vertices[2] = new Vector3(window.x + window.width, 1.5f, 0);

		vertices[4] = new Vector3(-1.5f, window.y, 0);
		vertices[5] = new Vector3(window.x, window.y, 0);
		vertices[6] = new Vector3(window.x + window.width, window.y, 0);
		vertices[7] = new Vector3(1.5f, window.y, 0);
		
		vertices[8] = new Vector3(-1.5f, window.y - window.height, 0);
		vertices[9] = new Vector3(window.x, window.y - window.height, 0);
		vertices[10] = new Vector3(window.x + window.width, window.y - window.height, 0);
		vertices[11] = new Vector3(1.5f, window.y - window.height, 0);
		
		vertices[13] = new Vector3(window.x, -1.5f, 0);
		vertices[14] = new Vector3(window.x + window.width, -1.5f, 0);
	}

	/// <summary>
	/// Updates the value.
	/// </summary>
	void UpdateValue()
	{
		alpha = Mathf.Clamp01(alpha);
		// Keeps the right edge x + width at most 1.5: for example, width 1 with x 1 becomes x 0.5.
		window.x = Mathf.Clamp(window.x, -1.5f, 1.5f - window.width);
		// Likewise keeps the bottom edge y - height at or above -1.5.
		window.y = Mathf.Clamp(window.y, window.height - 1.5f, 1.5f);
		window.width = Mathf.Clamp(window.width, 0, 3);
		window.height = Mathf.Clamp(window.height, 0, 3);
	}

	/// <summary>
	/// Updates the and apply vertices.
	/// </summary>
	void UpdateAndApplyVertices()
	{
		// The array read back keeps the fixed corners, and assigning it back is what updates the
		// mesh.
		vertices = theMesh.vertices;
		UpdateVertices();
		theMesh.vertices = vertices;
	}

	/// <summary>
	/// Updates the mesh.
	/// </summary>
	void UpdateMesh()
	{
		UpdateValue();
		UpdateAndApplyVertices();
		renderer.sharedMaterial.color = new Color(0,0,0,alpha);
	}

	/// <summary>
	/// Inits the mesh.
	/// </summary>
	void InitMesh()
	{
		if (theMesh != null)
		{
			theMesh.Clear();
		}
		else
		{
			theMesh = new Mesh();
			GetComponent<MeshFilter>().mesh = theMesh;
		}

		// Rows run top to bottom at y 1.5, window top, window bottom and -1.5; columns run left to
		// right at x -1.5, window left, window right and 1.5; so index = row * 4 + column.
		vertices[ 0] = new Vector3(-1.5f, 1.5f, 0);
		vertices[ 1] = new Vector3(window.x, 1.5f, 0);
		vertices[ 2] = new Vector3(window.x + window.width, 1.5f, 0);
		vertices[ 3] = new Vector3( 1.5f, 1.5f, 0);
		
		vertices[ 4] = new Vector3(-1.5f, window.y, 0);
		vertices[ 5] = new Vector3(window.x, window.y, 0);
		vertices[ 6] = new Vector3(window.x + window.width, window.y, 0);
		vertices[ 7] = new Vector3( 1.5f, window.y, 0);
		
		vertices[ 8] = new Vector3(-1.5f, window.y - window.height, 0);
		vertices[ 9] = new Vector3(window.x, window.y - window.height, 0);
		vertices[10] = new Vector3(window.x + window.width, window.y - window.height, 0);
		vertices[11] = new Vector3( 1.5f, window.y - window.height, 0);
		
		vertices[12] = new Vector3(-1.5f,  -1.5f, 0);
		vertices[13] = new Vector3(window.x, -1.5f, 0);
		vertices[14] = new Vector3(window.x + window.width, -1.5f, 0);
		vertices[15] = new Vector3( 1.5f,  -1.5f, 0);
		
		Queue<int> triangleQueue = new Queue<int>();
		// i walks rows 0, 4 and 8 and j walks columns 0 to 2; each cell's corners are j+i, j+i+1,
		// j+i+4 and j+i+5.
		for (int i=0; i<9; i+=4)
		{
			for (int j=0; j<3; j++)
			{
				// The middle cell, with corners 5, 6, 9 and 10, is the window and gets no
				// triangles; the other eight cells give 8 x 12 = 96 indices.
				if (i == 4 && j == 1)
				{
				}
				else
				{
					// Each triangle is added in both windings, so one copy faces the camera from
					// either side.
					triangleQueue.Enqueue(j+i);
					triangleQueue.Enqueue(j+i+1);
					triangleQueue.Enqueue(j+i+4);
					triangleQueue.Enqueue(j+i);
					triangleQueue.Enqueue(j+i+4);
					triangleQueue.Enqueue(j+i+1);
					
					triangleQueue.Enqueue(j+i+1);
					triangleQueue.Enqueue(j+i+5);
					triangleQueue.Enqueue(j+i+4);
					
					triangleQueue.Enqueue(j+i+1);
					triangleQueue.Enqueue(j+i+4);
					triangleQueue.Enqueue(j+i+5);
				}
			}
		}
		triangles = triangleQueue.ToArray();
		
		for (int i=0; i<uvs.Length; i++)
		{
			uvs[i] = Vector2.zero;
			normals[i] = Vector3.back;
		}

		// Vertices are set before triangles so every index already refers to an existing vertex of
		// the cleared mesh.
		theMesh.vertices = vertices;
		theMesh.triangles = triangles;
		theMesh.uv = uvs;
		theMesh.normals = normals;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () 
	{
		if (Application.isEditor)
		{
			UpdateMesh();
		}
		else
		{
			UpdateMesh();
		}
	}
}
