/*
 * Keeps at most one arena-description panel, loaded from Resources under a given parent. Close
 * reads the texture of the Desc child, destroys the panel, unloads that texture and clears the
 * static reference so that Create can load the panel again.
 */
using UnityEngine;
 

public class dwMenuArenaDesc : MonoBehaviour 
{
	static GameObject instance = null;

	public static void Create(Transform _parent)
	{
		if (!instance)
		{
			Object prefab = Resources.Load("UI/dwArenaDesc/dwMenuArenaDesc");
			if (prefab)
			{
				instance = Object.Instantiate(prefab) as GameObject;
				if (instance)
				{
					Transform transform = instance.transform;
					transform.parent = _parent;
					transform.localPosition = Vector3.zero;
					transform.localScale = Vector3.one;
				}
			}
		}
	}

	public void Close()
	{
		if (instance)
		{
			UITexture Desc = instance.transform.Find("Desc").GetComponent<UITexture>();
			Texture tex = Desc.mainTexture;
			Object.Destroy(instance);
			Resources.UnloadAsset(tex);
			instance = null;
		}
	}
}
