using UnityEngine;

/// <summary>
/// A player's picture in a ranking row, with a frame by place.
/// </summary>
public class PlayerPortrait : MonoBehaviour
{
    public UITexture Picture;
    /// <summary>
    /// Frame sprite names by index (first places get their own frames).
    /// </summary>
    public string[] FrameSprites;
    public UISprite Frame;

    /// <summary>
    /// Loads the portrait at url for player uid; an empty url shows the default picture only when
    /// showIfEmpty.
    /// </summary>
    public void Set(string url, uint uid, bool showIfEmpty = false)
    {
        if (Picture == null)
        {
            return;
        }
        bool show = !string.IsNullOrEmpty(url) || showIfEmpty;
        Picture.enabled = show;
        if (show && ssNetTextureMgr.Instance != null)
        {
            ssNetTextureMgr.Instance.GetPortraitByUrl(url, uid, ref Picture, false);
        }
    }

    public void SetFrame(int index)
    {
        if (Frame == null || FrameSprites == null || FrameSprites.Length == 0)
        {
            return;
        }
        Frame.spriteName = FrameSprites[Mathf.Clamp(index, 0, FrameSprites.Length - 1)];
    }
}
