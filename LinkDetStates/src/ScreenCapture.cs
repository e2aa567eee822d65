/*
 * Saves a JPEG of a screen rectangle to a file and then calls back. StartScreenShoot sizes the
 * target. When the screen exceeds 1024 on either side, it clones every enabled camera to render
 * into a scaled-down temporary render texture. A coroutine then waits, reads the clamped
 * rectangle, writes the file, frees the texture and the clone cameras, and invokes the callback.
 * Per-capture state lives in instance fields, so a second capture started before the first
 * finishes overwrites them.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ScreenCapture : MonoBehaviour
{
    public const int kRenderTextureWidth = 1024;
    public const int kRenderTextureHeight = 1024;

    private static ScreenCapture sInstance;

    public delegate void ScreenCaptureSuccessCallBack();

    private ScreenCaptureSuccessCallBack mCallback;
    private RenderTexture mRt;
    private Camera[] mCameraList;
    private string mFilePath;
    private int mTargetWidth;
    private int mTargetHeight;

    /// <summary>
    /// Creates the component lazily on a new GameObject the first time this property is read.
    /// </summary>
    public static ScreenCapture Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("ScreenCapture");

                sInstance = go.AddComponent<ScreenCapture>();
            }
            return sInstance;
        }
    }

    private void StartScreenShootBase(ScreenCaptureSuccessCallBack callback, string filePath, Rect snapRect)
    {
        mCallback = callback;
        mFilePath = filePath;

        // Caps the longer side at 1024 and scales the other side to keep the aspect ratio:
        // 1920x1080 gives 1024x576, and a 1080x2340 portrait screen gives 472x1024 after integer
        // division.
        if (Screen.width > Screen.height)
        {
            mTargetWidth = Mathf.Min(Screen.width, kRenderTextureWidth);
            mTargetHeight = (mTargetWidth * Screen.height) / Screen.width;
        }
        else
        {
            mTargetHeight = Mathf.Min(Screen.height, kRenderTextureHeight);
            mTargetWidth = (mTargetHeight * Screen.width) / Screen.height;
        }
        bool needRenderTexture = false;

        // Only a screen larger than 1024 in some dimension takes the off-screen path. Otherwise
        // the target size equals the screen size and pixels are read straight from the screen.
        if (needRenderTexture || Screen.width > kRenderTextureWidth || Screen.height > kRenderTextureHeight)
        {
            if (mRt == null)
            {
                mRt = RenderTexture.GetTemporary(mTargetWidth, mTargetHeight, 16, RenderTextureFormat.RGB565);
            }

            Camera[] cameraList = Camera.allCameras;

            int count = cameraList.Length;
            // Slots line up with Camera.allCameras, and disabled or null cameras leave a null
            // slot, which the cleanup loop skips.
            mCameraList = new Camera[count];

            for (int i = 0; i < count; ++i)
            {
                if (cameraList[i] != null && cameraList[i].enabled)
                {
                    GameObject go = new GameObject("offlineCamera" + i);
                    Camera camera = go.AddComponent<Camera>();
                    mCameraList[i] = camera;

                    camera.CopyFrom(cameraList[i]);
                    camera.targetTexture = mRt;
                }
            }
        }
        StartCoroutine(ProcessScreenCapture(snapRect));
    }

    public void StartScreenShoot(ScreenCaptureSuccessCallBack callback, string filePath, Rect snapRect)
    {
        StartScreenShootBase(callback, filePath, snapRect);
    }

    public void StartScreenShoot(ScreenCaptureSuccessCallBack callback, string filePath)
    {
        Rect snapRect = ScreenCaptureCenterRect.GetCaptureRect();
        StartScreenShootBase(callback, filePath, snapRect);
    }

    IEnumerator ProcessScreenCapture(Rect rc)
    {
        yield return new WaitForSeconds(0.2f);
        // Waiting for the end of the frame lets the clone cameras and the screen finish rendering
        // before ReadPixels reads them.
        yield return new WaitForEndOfFrame();
        float t = Time.realtimeSinceStartup;

        RenderTexture oldTarget = RenderTexture.active;

        Rect clampRc = new Rect();
        clampRc.xMin = (int)Mathf.Clamp(rc.xMin, 0, mTargetWidth);
        clampRc.xMax = (int)Mathf.Clamp(rc.xMax, 0, mTargetWidth);

        if (mRt != null)
        {
            RenderTexture.active = mRt;

            if (SystemInfo.graphicsDeviceVersion.Contains("Direct3D") )
            {
                clampRc.yMin = (int)Mathf.Clamp(rc.yMin, 0, mTargetHeight);
                clampRc.yMax = (int)Mathf.Clamp(rc.yMax, 0, mTargetHeight);
            }
            else
            {
                // Flips the vertical range against the target height: with height 576 and rc from
                // 100 to 300, the read spans 276 to 476.
                clampRc.yMin = mTargetHeight - (int)Mathf.Clamp(rc.yMax, 0, mTargetHeight);
                clampRc.yMax = mTargetHeight - (int)Mathf.Clamp(rc.yMin, 0, mTargetHeight);
            }
        }
        else
        {
            clampRc.yMin = mTargetHeight - (int)Mathf.Clamp(rc.yMax, 0, mTargetHeight);
            clampRc.yMax = mTargetHeight - (int)Mathf.Clamp(rc.yMin, 0, mTargetHeight);
        }
        Texture2D tex = new Texture2D((int)clampRc.width, (int)clampRc.height, TextureFormat.RGB24, false);

        tex.ReadPixels(clampRc, 0, 0);
        tex.Apply();
        tex.name = "Screen Capture Tex";
        if (mRt != null)
        {
            // Restores the previously active render texture before returning the temporary one to
            // the pool.
            RenderTexture.active = oldTarget;
            RenderTexture.ReleaseTemporary(mRt);
            mRt = null;
        }

        t = Time.realtimeSinceStartup;

        t = Time.realtimeSinceStartup;
        byte[] bytes = tex.EncodeToJPG(75); 
        FileStream file = new FileStream(mFilePath, FileMode.Create, FileAccess.Write);
        file.Write(bytes, 0, bytes.Length);
        file.Flush();
        file.Close();
        Destroy(tex);

        if (mCameraList != null)
        {
            int count = mCameraList.Length;
            for (int i = 0; i < count; ++i)
            {
                if (mCameraList[i] != null)
                {
                    mCameraList[i].targetTexture = null;
                    mCameraList[i].enabled = false;
                    Destroy(mCameraList[i].gameObject);
                    mCameraList[i] = null;
                }
            }
        }

        if (mCallback != null)
        {
            mCallback();
        }
    }
}
