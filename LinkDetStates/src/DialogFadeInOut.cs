/*
 * Shows a temporary text dialog. The static call spawns the prefab under a given parent and fades
 * its background widgets to alpha 0.8. A coroutine then waits, fades the widgets to zero and
 * destroys the dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogFadeInOut : MonoBehaviour
{
	private static string prefabPath = "UI/DriftWorld/DialogFadeInOut";
	public UILabel mLabel;
    public static bool 	 Bexist = false;

    public static void CreateFadeDialog(Transform go, string str, float fadeInTime, float stayTime, float fadeOutTime)
    {
        // Earlier dialogs are found by name under ViewGarage's transform, not under the given
        // parent, and destroyed before the new one is added.
        if(Bexist)
        {
            foreach(Transform t in ViewGarage.Instance.transform)
            {
                if(t.name.Contains("DialogFadeInOut"))
                {
                    Destroy(t.gameObject);
                }
            }
        }

        GameObject obj = Instantiate(Resources.Load(prefabPath)) as GameObject;
        Bexist = true;
        obj.transform.parent = go;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = new Vector3(0,0,-35);

        DialogFadeInOut dialog = obj.GetComponent<DialogFadeInOut>();
        for(int i = 0; i < dialog.fadeBg.Length;i++)
        {
            TweenAlpha.Begin(dialog.fadeBg[i].gameObject,fadeInTime,0.8f);
        }

        // Must run after the fade-in tweens start, because the stay time is counted from here and
        // overlaps the fade-in.
        dialog.Wait(stayTime, fadeOutTime, str);
    }

    public UIWidget[] fadeBg;

    void Wait(float stayTime, float fadeOutTime, string str)
    {
        mLabel.text = str;
        StartCoroutine(waitForFadeOut(stayTime, fadeOutTime));
    }

    IEnumerator waitForFadeOut(float waitTime, float fadeOutTime)
    {
        yield return new WaitForSeconds(waitTime);

        for (int i = 0; i < fadeBg.Length; i++)
        {
            TweenAlpha.Begin(fadeBg[i].gameObject, fadeOutTime, 0.0f);
        }

        // Waits for the fade-out tween to finish before destroying, so the dialog is not removed
        // while still visible.
        yield return new WaitForSeconds(fadeOutTime);
 
        //fadeInOut panel
        UnityEngine.Object.Destroy(gameObject);
    }
}
