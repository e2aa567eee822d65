/*
 * Renders copies of the given cameras into a render texture and, a couple of frames later, can
 * save a rectangle of it as a JPEG. SnapshotScreenTexture either borrows a pooled temporary
 * texture or uses the persistent _snapshotTexture built by InitSnapshotTexture. The coroutine
 * destroys that call's copy cameras, reads pixels, encodes over several frames, writes the file,
 * calls back, and then frees a temporary texture. GetSnapshotTexture2D reads from the persistent
 * texture, so it sees content only after a non-temporary snapshot has rendered.
 */
using System.Collections;
using System.Text;
using System.IO;
using UnityEngine;

public class ScreenSnapshot : MonoSingleton<ScreenSnapshot>
{

    public delegate void ScreenSnapshotCallBack(string fileName);

    private RenderTexture _snapshotTexture;
    private Camera[] _cameraList;
    private bool _initCompleted = false;

    public void InitSnapshotTexture()
    {
        if(_snapshotTexture == null)
        {
            _snapshotTexture = new RenderTexture(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
            _snapshotTexture.name = "snapshotTexture";
            _snapshotTexture.wrapMode = TextureWrapMode.Clamp;
            _snapshotTexture.useMipMap = false;
            _snapshotTexture.filterMode = FilterMode.Bilinear;
            _snapshotTexture.isPowerOfTwo = false;
            _snapshotTexture.Create();
        }
        _initCompleted = true;
    }

    public void ReleaseSnapshotTexture()
    {
        // Releases the texture; the next non-temporary snapshot builds a new texture.
        if (_snapshotTexture != null)
        {
            _snapshotTexture.Release();
            Destroy(_snapshotTexture);
        }
        _snapshotTexture = null;
        _initCompleted = false;
    }

    public void SnapshotScreenTexture(Camera[] cameras, Rect snapRect, bool saveToFile = false,
        ScreenSnapshotCallBack callback = null, bool tempRt = true)
    {
        // The persistent texture is built only when a non-temporary snapshot needs it, while a
        // temporary one is sized to the current screen on each call.
        if (!_initCompleted && !tempRt)
        {
            InitSnapshotTexture();
        }

        RenderTexture rt = _snapshotTexture;
        if (tempRt)
        {
            rt = RenderTexture.GetTemporary(Screen.width, Screen.height, 16, RenderTextureFormat.ARGB32);
        }

        _cameraList = new Camera[cameras.Length];
        for (int i = 0; i < _cameraList.Length; ++i)
        {
            if(cameras[i] != null && cameras[i].enabled)
            {
                GameObject go = new GameObject("SnapshotScreenCamera" + i);
                _cameraList[i] = go.AddComponent<Camera>();
                _cameraList[i].CopyFrom(cameras[i]);
                // Solid-colour clearing and removing the ShareLayer bit from the culling mask keep
                // that layer out of the snapshot, while CopyFrom carries over the source camera's
                // other settings.
                _cameraList[i].clearFlags = CameraClearFlags.SolidColor;
                _cameraList[i].targetTexture = rt;
                int _shareLayer = 1 << LayerMask.NameToLayer("ShareLayer");
                _cameraList[i].cullingMask &= ~_shareLayer;
            }
        }
        StartCoroutine(ProcessScreenCapture(saveToFile, callback, snapRect, rt, tempRt, _cameraList));
    }

    public void CleanSnapshotCamera()
    {
        CleanSnapshotCamera(_cameraList);
    }

    // Each capture removes its own copy cameras, so a capture started meanwhile keeps its own.
    void CleanSnapshotCamera(Camera[] cameraList)
    {
        if(cameraList != null)
        {
            int count = cameraList.Length;
            for (int i = 0; i < count; ++i)
            {
                if (cameraList[i] != null)
                {
                    cameraList[i].targetTexture = null;
					cameraList[i].enabled = false;
					Destroy(cameraList[i].gameObject);
                    cameraList[i] = null;
                }
            }
            // Clears the field only if no newer snapshot has replaced it with a fresh array.
            if (cameraList == _cameraList)
                _cameraList = null;
        }
    }

    IEnumerator ProcessScreenCapture(bool saveFile, ScreenSnapshotCallBack callback, Rect snapRect, RenderTexture rt, bool releaseRt, Camera[] cameraList)
    {
        // Two end-of-frame waits give the copy cameras a rendered frame in rt before they are
        // destroyed below.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        CleanSnapshotCamera(cameraList);

        if (saveFile)
        {
            // The file name is fixed, so each saved snapshot overwrites the previous file.
            string saveFileName = string.Format("{0}/LastScreenCapture.jpg", Application.temporaryCachePath);
            bool success = false;
            RenderTexture oldTarget = RenderTexture.active;
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)snapRect.width, (int)snapRect.height, TextureFormat.RGB24, false);
            if (screenShot)
            {
                int newY = (int)snapRect.y;
                Rect rect = new Rect(snapRect.x, newY, snapRect.width, snapRect.height);
                screenShot.ReadPixels(rect, 0, 0);
                screenShot.Apply();
                JPGEncoder encoder = new JPGEncoder(screenShot, 75);
                // Polls the encoder once per frame until isDone is set.
                while (!encoder.isDone)
                {
                    yield return 0;
                }

                byte[] bytes = encoder.GetBytes();
                Destroy(screenShot);
                if (bytes != null)
                {
                    File.WriteAllBytes(saveFileName, bytes);
                    success = true;
                }
            }
            RenderTexture.active = oldTarget;
            // The callback is skipped when saving yields no bytes, and without saving it is called
            // with null instead.
            if (success && callback != null)
            {
                callback(saveFileName);
            }
        }
        else
        {
            if(callback != null)
            {
                callback(null);
            }
        }

        // Only a texture taken from the pool is released, and the persistent one stays for
        // GetSnapshotTexture2D until ReleaseSnapshotTexture.
        if(releaseRt)
        {
            RenderTexture.ReleaseTemporary(rt);
        }
    }
    /// <summary>
    /// 获取截图(截图所获取的texture2D，用完之后需要自行Destroy
    /// </summary>
    public Texture2D GetSnapshotTexture2D(int x, int y, int width, int height)
    {
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        if (screenShot)
        {
            // Sets the active render texture to null afterwards instead of restoring the previous
            // one.
            RenderTexture.active = _snapshotTexture;
            Rect rect = new Rect(x, y, width, height);
            screenShot.ReadPixels(rect, 0, 0);            
            screenShot.Apply();
            RenderTexture.active = null;
        }
        return screenShot;
    }
}
