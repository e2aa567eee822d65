/*
 * Turns currentHeart over heartMax into a fill from 0 to 1 and shows it by moving four chosen
 * vertices of this object's mesh and their UV x, and updates an optional count label. The mesh is
 * rewritten only when the fill changes.
 */
using UnityEngine;

public class HeartBar : MonoBehaviour {
	public int ul,ur,bl,br;

	public float uMin = -148.3f;
	public float bMin = -158.3f;
	public float uMax = 1.7f;
	public float bMax = -8.3f;

	public int heartMax = 5;
	public int currentHeart = 5;
	private float progress = 0;
	/// <summary>
	/// NaN never equals any value, so the first valid frame always writes the mesh.
	/// </summary>
	private float lastProgress = float.NaN;
	
	public UILabel label;

	private Vector3[] vertices;
	private Vector2[] textCoord;

		private Mesh tempMesh;

	void Start () 
	{
		tempMesh = GetComponent<MeshFilter>().mesh; 
		vertices = tempMesh.vertices;
		textCoord = tempMesh.uv;
	}

	void Update () 
	{
		currentHeart = Mathf.Clamp(currentHeart, 0, int.MaxValue);
		heartMax = Mathf.Clamp(heartMax, 0, int.MaxValue);
		float newProgress = (float)currentHeart/(float)heartMax;
		progress = Mathf.Clamp01(newProgress);

		if(progress != lastProgress && vertices !=null && textCoord !=null && tempMesh!=null && vertices.Length>=8&& textCoord.Length>=8)
		{
			// Top and bottom edges move over separate ranges: at 3 of 5 hearts, progress 0.6 gives
			// top x -88.3, bottom x -98.3 and UV x 0.4.
			float currentX = Mathf.Lerp(uMax, uMin, progress);
			float currentB = Mathf.Lerp(bMax, bMin, progress);

			Vector2 tempText = textCoord[ul];
			tempText.x = 1- progress;
			textCoord[ul] = tempText;

			tempText = textCoord[ur];
			tempText.x = 1- progress;
			textCoord[ur] = tempText;

			tempText = textCoord[bl];
			tempText.x = 1- progress;
			textCoord[bl] = tempText;

			tempText = textCoord[br];
			tempText.x = 1- progress;
			textCoord[br] = tempText;

			Vector3 tempVertex = vertices[ul];
			tempVertex.x = currentX;
			vertices[ul] = tempVertex;

			tempVertex = vertices[ur];
			tempVertex.x = currentX;
			vertices[ur] = tempVertex;

			tempVertex = vertices[bl];
			tempVertex.x = currentB;
			vertices[bl] = tempVertex;

			tempVertex = vertices[br];
			tempVertex.x = currentB;
			vertices[br] = tempVertex;
		
			// The edited copies must be assigned back for the mesh to change.
			tempMesh.vertices = vertices;
			tempMesh.uv = textCoord;
		}

		lastProgress = progress;

		if(label != null)
		{
			label.text = currentHeart.ToString()+"/"+ heartMax.ToString();
		}
	}
}
