/*
 * Keeps one string code in static storage shared by all instances. Instance finds an existing
 * component or creates a new object carrying one.
 */
using UnityEngine;
using System;
using System.Security;
using System.Security.Cryptography;

public class UserCodeExtractor : MonoBehaviour
{
	// Singleton
	private static UserCodeExtractor instance = null;
	private static string code = String.Empty;
	public static string Code
	{
		get { return code; }
		set { code = value; }
	}	
	
	public static UserCodeExtractor Instance 
	{
        get 
		{  
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(UserCodeExtractor)) as UserCodeExtractor;
				
			}
			if (instance == null)
			{
				GameObject singletonObject = new GameObject("UserCodeExtractor");
				instance = singletonObject.AddComponent(typeof(UserCodeExtractor)) as UserCodeExtractor;
				
			}
			
			return instance;
		}
    }

	// Method
	public void UpdateCode ()
	{
		// Passes this object and the method name "SetCode" to ssUtil.GetCodeFromURL.
		ssUtil.GetCodeFromURL(this.gameObject, "SetCode");
	}
	
	public void SetCode (string resultCode)
	{
		// Replaces the shared static code, so the Code property sees it from then on.
		code = resultCode;
	}
}
