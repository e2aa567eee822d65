/*
 * Supplies a capture rectangle. Size and Offset describe a centred box in a 960x640 reference
 * layout, which is scaled to a resolution whose long side is capped at 1024. The static
 * GetCaptureRect uses the most recently awakened instance, or the whole screen when none exists.
 */
using UnityEngine;

public class ScreenCaptureCenterRect : MonoBehaviour {

    public Vector2 Size;
    public Vector2 Offset;
    private static ScreenCaptureCenterRect sInstance;
    const int kBaseScreenWidth = 960;
    const int kBaseScreenHeight = 640;

    public ScreenCaptureCenterRect Instance { get { return sInstance; } }

    //default capture rect
    public static Rect GetCaptureRect()
    {
        if (sInstance)
        {
            return sInstance.GetNormalRect();
        }
        else
        {
            return new Rect(0, 0, Screen.width, Screen.height);
        }
    }

	void Awake()
    {
        sInstance = this;
	}

    Rect GetNormalRect()
    {
        float width;
        float height;
        if (Screen.width > Screen.height)
        {
            //横屏
            width = Mathf.Min(Screen.width, 1024);
            height = width * Screen.height / Screen.width;
        }
        else
        {
            //竖屏
            height = Mathf.Min(Screen.height, 1024);
            width = height * Screen.width / Screen.height;
        }
        float ratiow = width / kBaseScreenWidth;
        float ratioh = height / kBaseScreenHeight;

        // Example: a 1920x1080 screen gives 1024x576 and ratios of 1.0667 and 0.9. Size (480,320)
        // with zero Offset then yields x 256, y 144, width 512 and height 288.
        float clipX = ((kBaseScreenWidth - Size.x) / 2.0f + Offset.x) * ratiow;
        float clipY = ((kBaseScreenHeight - Size.y) / 2.0f + Offset.y) * ratioh;
        float clipWidth = Size.x * ratiow;
        float clipHeight = Size.y * ratioh;

        return new Rect(clipX, clipY, clipWidth, clipHeight);
    }

}
