using UnityEngine;

/// <summary>
/// Base of the arsenal's preview camera adapters (one per camera, each with its own Instance): the
/// camera's viewport is laid out for the reference screen
/// (ReferenceWidth x ReferenceHeight) and is fitted to the real screen so the 3D preview stays in
/// its UI slot. The UI keeps its height and centre, so only the horizontal extent is rescaled.
/// PrepareAdjustViewPortRect asks for the fit on the next frame the camera runs.
/// </summary>
public class ArsenalCameraAdapter<T> : MonoBehaviour where T : ArsenalCameraAdapter<T>
{
    public static T Instance = null;

    public float ReferenceWidth = 960f;
    public float ReferenceHeight = 640f;

    private Rect mDesignRect;
    private bool mNeedAdjust = false;

    void Awake()
    {
        Instance = (T)this;
        if (camera != null)
        {
            mDesignRect = camera.rect;
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void PrepareAdjustViewPortRect()
    {
        mNeedAdjust = true;
    }

    void LateUpdate()
    {
        if (!mNeedAdjust || camera == null || Screen.height <= 0 || ReferenceHeight <= 0f)
        {
            return;
        }
        mNeedAdjust = false;
        float referenceAspect = ReferenceWidth / ReferenceHeight;
        float screenAspect = (float)Screen.width / Screen.height;
        float k = referenceAspect / screenAspect;
        Rect rect = mDesignRect;
        rect.x = 0.5f + (mDesignRect.x - 0.5f) * k;
        rect.width = mDesignRect.width * k;
        camera.rect = rect;
    }
}
