/*
 * Runs an expansion-file download through the IMSDK and shows its progress. Start registers a
 * size-confirmation callback, a custom fetch URL and the state and progress callbacks, and then
 * initializes the download. The callbacks write percent and curState. OnGUI reads both each time
 * it draws the progress bar, the state text and the pause or continue button.
 */
using UnityEngine;
using Tencent.iMSDK;

public class ExpansionFileSample : MonoBehaviour {
    int i = 0;
    bool isDownloadingPause = false;
    float percent = 0.0f;
    string curState = "Connecting ...";

    /// <summary>
    /// Refreshes curState from the SDK's current state rather than from the passed value. A
    /// COMPLETED state forces the bar full.
    /// </summary>
    bool onDownloadStateChanged(IMDownloadState state)
    {
        IMLog.Log("Current state : " + (int)state);
        curState = IMSDKApi.ExpansionFilesDownload.GetCurrentState().ToString();

        if (state == IMDownloadState.COMPLETED)
        {
            percent = 1.0f;
        }
        return false;
    }


    void onDownloadProgress(int curProgress, int total)
    {

        IMLog.Log("Current progress : " + curProgress + " Total size : " + total);
        // Float division gives the fraction done. For example, 50 of 200 gives 0.25, so the red
        // bar covers a quarter of the screen width. Values above 1 are clamped.
        percent = (float)curProgress / (float)total;
        if (percent >= 1.0f)
        {
            percent = 1.0f;
        }

    }

    bool isAcceptedOBB(string length)
    {
        IMLog.Log("File size is " + length);
        // Accepts the file whatever size is reported.
        return true;
    }
    void Start()
    {
        IMLog.setLevel(IMLog.Level.Log);
        IMLog.Log("Unity Start downlod ...");
        IMSDKApi.ExpansionFilesDownload.PreSetUserConfirmListener(isAcceptedOBB);
        IMSDKApi.ExpansionFilesDownload.SetCustomFetchURL("http://www.downloads.example/speed/");
        IMSDKApi.ExpansionFilesDownload.Initialize("GSDKTester", onDownloadStateChanged, onDownloadProgress, "IMSDK");
    }



    // Update is called once per frame
    void Update()
    {

    }



    void OnGUI()
    {
        int sw = UnityEngine.Screen.width;
        // Each row is a twentieth of the screen height, and spacing is that height times 1.1,
        // rounded. For example, a height of 1080 gives rows of 54 and spacing of 59.
        int sh = UnityEngine.Screen.height / 20;

        if (i < sw)
        {
            i = i + 1;
        }
        else
        {
            i = 0;
        }

        int offset_y = 10;
        int spacing = System.Convert.ToInt32(sh * 1.1);
        UnityEngine.GUI.color = Color.white;
        UnityEngine.GUI.Box(new Rect(0, offset_y, sw, sh), " ");
        UnityEngine.GUI.color = Color.red;
        UnityEngine.GUI.Box(new Rect(0, offset_y, percent * sw, sh), " ");
        UnityEngine.GUI.color = Color.white;
        offset_y += spacing;

        if (GUI.Button(new Rect(0, offset_y, sw, sh), "Main Menu"))
        {
            UnityEngine.Application.LoadLevel("GSDKTester");
        }
        offset_y += spacing;

        // The flag decides which button takes this row, so only Pause or Continue is drawn in a
        // given call. Clicking the button flips the flag.
        if (!isDownloadingPause && GUI.Button(new Rect(0, offset_y, sw, sh), "Pause"))
        {
            isDownloadingPause = true;
            IMSDKApi.ExpansionFilesDownload.RequestPauseDownload();
        }
        if (isDownloadingPause && GUI.Button(new Rect(0, offset_y, sw, sh), "Continue"))
        {
            isDownloadingPause = false;
            IMSDKApi.ExpansionFilesDownload.RequestContinueDownload();
        }

        UnityEngine.GUI.color = Color.blue;
        UnityEngine.GUIStyle sty = new UnityEngine.GUIStyle();
        sty.fontSize = 30;

        offset_y += spacing;
        GUI.Label(new Rect(0, offset_y, sw, sh), curState, sty);



    }
}
