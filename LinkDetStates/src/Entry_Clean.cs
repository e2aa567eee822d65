/*
 * Unloads unused assets, then loads the scene at build index 1 asynchronously, awaiting each step
 * in one coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 为了能够释放MapLoader.Awake()时使用的,UnloadAsset, 在FirstLogo之后,以及Map加载之前加入两帧空白
/// </summary>
public class Entry_Clean : MonoBehaviour {

	void Awake () {
        StartCoroutine(LoadLevel());
	}
	
    IEnumerator LoadLevel(){
        yield return Resources.UnloadUnusedAssets();
        yield return Application.LoadLevelAsync(1);
    }
}
