/*
 * Wraps static calls into an Android Java class for a like-button view. Initialize must run first
 * to create the class handle. SetGoButtonText and Show reuse that handle, and until it exists they
 * only log an error.
 */
using UnityEngine;

public class FacebookLikeButton {
	
	/// <summary>
	/// Shared by all three methods and set only in Initialize, so it is null until Initialize has
	/// run.
	/// </summary>
	private static AndroidJavaClass helper;
	private static string helperClass = "com.tencent.imsdk.facebooklikebuttonlib.FacebookLikeButton";
	
	public static void Initialize(int x, int y, int w, int h) {
		helper = new AndroidJavaClass(helperClass);
		if (helper == null)
		{
			Debug.LogError("can not get facebook likebutton class " + helperClass + " !");
			return ;
		}
		helper.CallStatic("initialize", x, y, w, h);
	}
	
	public static void SetGoButtonText(string text) {
		if (helper == null)
		{
			Debug.LogError("can not get facebook likebutton class " + helperClass + " !");
			return ;
		}
		helper.CallStatic("setGoButtonText", text);
	}

	public static void Show(string info, string goUrl) {
		if (helper == null)
		{
			Debug.LogError("can not get facebook likebutton class " + helperClass + " !");
			return ;
		}
		helper.CallStatic("unityShow", info, goUrl);
	}
	
}
