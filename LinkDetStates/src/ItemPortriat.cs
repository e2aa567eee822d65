/*
 * Displays one selectable portrait in a picker. Init stores the URL and the selected state, points
 * the button's messages at the given parent and updates the highlight. Each frame, Update takes
 * the texture for the URL from ssNetTextureMgr and shows the image only once that texture is not
 * null. Setting Selected redraws the highlight only when the value actually changes.
 */
using UnityEngine;

public class ItemPortriat : MonoBehaviour
{
    private string imageUrl;

    private bool isSelected;

    public UITexture image;

    public UnityEngine.GameObject selected;

    public bool Selected
    {
        get
        {
            return this.isSelected;
        }
        set
        {
            // XOR is true only when the new value differs from the current one, so setting the
            // same state again does not refresh.
            if (this.isSelected ^ value)
            {
                this.isSelected = value;
                this.Refresh();
            }
        }
    }

    public string Url
    {
        get
        {
            return this.imageUrl;
        }
    }

    private void Start()
    {
        UnityEngine.Object.Destroy(base.GetComponent<UIPanel>());
    }

    /// <summary>
    /// Clears the URL and the selection without refreshing, so the highlight object keeps its last
    /// visibility until Refresh or Init runs.
    /// </summary>
    public void Reset()
    {
        this.imageUrl = string.Empty;
        this.isSelected = false;
    }

    public void Init(UnityEngine.GameObject parent, string url, bool selected)
    {
        this.imageUrl = url;
        this.isSelected = selected;
        UIButtonMessage buttonMessage = base.GetComponent<UIButtonMessage>();
        buttonMessage.target = parent;
        this.Refresh();
    }

    public void Refresh()
    {
        NGUITools.SetActive(this.selected, this.isSelected);
    }

    public void Update()
    {
        // Polled every frame because the texture may arrive later; the image stays hidden while
        // the manager returns null.
        this.image.mainTexture = ssNetTextureMgr.Instance.GetPortrait(imageUrl, 0);
        NGUITools.SetActive(this.image.gameObject, this.image.mainTexture != null);
    }
}
