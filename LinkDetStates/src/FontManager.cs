/*
 * Keeps one FontManager that persists across scenes; it is found in the scene or made from a
 * Resources prefab on first access, and Start destroys any extra copy. It registers the listed UI
 * fonts and, through a coroutine, asks each dynamic font to put the dictionary's characters into
 * its texture at every listed size, reporting progress and completion by callback.
 */
using UnityEngine;
using System.Collections;

public class FontManager : MonoBehaviour {
	static FontManager instance = null;
	public static FontManager Instance
	{
		get 
		{ 
			// try to obtain existing instance
			if(instance == null) 
				instance = FindObjectOfType(typeof(FontManager)) as FontManager;
			
			// Object not found, creating and initializing
			if(instance == null) 
			{
				GameObject obj = Instantiate(Resources.Load("FontManager")) as GameObject;
				instance = obj.GetComponent < FontManager > ();
                DontDestroyOnLoad(instance.gameObject);
			}
			return instance; 
		}
	}
	
	void Start()
	{
		if(instance == null) 
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if(instance != this)
			DestroyImmediate(gameObject);
	}

    #region prepare font
    public int[] fontSizes = new int[] { 16, 18, 20, 24, 28, 32, };
    public UIFont[] uiFontList;
    public Font[] unityFontList;

    public TextAsset injectedDict;

    public void RegisterFonts()
    {
        foreach(var uiFont in uiFontList)
        {
            UIFont.RegisterFont(uiFont);
        }
    }

    public void InjectDictionary(FontInjectionDelegate callback = null, FontInjectionCompleteDelegate complete = null)
    {
        StartCoroutine(injectDictionary(callback, complete));
    }

    IEnumerator injectDictionary(FontInjectionDelegate callback = null, FontInjectionCompleteDelegate complete = null)
    {
        if(injectedDict != null)
        {
            var str = injectedDict.text;
            var totalCount = unityFontList.Length;
            var sizeCount = fontSizes.Length;
            // One step per font and size: 2 fonts with the 6 default sizes make 12 steps, and
            // after the third step the callback gets 0.25.
            var total = totalCount * sizeCount;
            var counter = 0;

            foreach(var font in unityFontList)
            {
                foreach(var size in fontSizes)
                {
                    // Steps are spread across frames, with a wait before and after each request.
                    yield return new WaitForEndOfFrame();
                    font.RequestCharactersInTexture(str, size);
                    counter ++;
                    if(callback != null)
                        callback((float)counter/(float)total);
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        // Runs even when no dictionary is assigned, so callers still get their completion call.
        if(complete != null)
            complete();
        yield return null;
    }

    #endregion
	// Update is called once per frame
	void Update () {
	
	}
}
