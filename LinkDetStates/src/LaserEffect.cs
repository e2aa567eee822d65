/*
 * Keeps one material per assigned line renderer and stretches each material's main-texture tiling
 * in proportion to the beam length passed to SetLength. Missing renderers are logged at wake-up
 * and then skipped.
 */
using UnityEngine;

public class LaserEffect : MonoBehaviour {

	public LineRenderer[] laserRender;
	Material[] laserMat;
	public Transform hitPoint;
	public ParticleSystem psystem;
	Vector2[] texOffset;
	
	void Awake()
	{
		laserMat = new Material[laserRender.Length];
		texOffset = new Vector2[laserRender.Length];
		
		for (int i = 0; i < laserRender.Length; i++)
		{
			if (laserRender[i] != null)
				laserMat[i] = laserRender[i].material;
			else
				ssLogger.LogErrorFinalDistribution("laserRender of LaserEffect not assigned, res name: " + transform.name);
			
			texOffset[i] = Vector2.zero;
		}
	}
	
	public void SetLength(float length)
	{
		for (int i = 0; i < laserRender.Length; i++)
		{
			if (laserMat[i] != null)
			{
				// Tiling grows by 0.03 per unit of length. A length of 100 repeats the texture 3
				// times along the beam.
				laserMat[i].SetTextureScale("_MainTex", new Vector2(length* 0.03f, 1));
			}
		}
	}
}
