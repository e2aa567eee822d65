/*
 * Displays one expandable notice row built from an ad info entry. Init clears and then stores the
 * entry, and Refresh writes its title and content before UpdateContent lays out the row. Setting
 * Collasped, for example through ToggleCollapsed, resizes the background and box collider for the
 * collapsed or expanded state and repositions the parent grid. The first expansion marks the entry
 * read and updates the mail menu's unread count. OnOpen also marks the entry read and opens its
 * URL.
 */
using System;
using UnityEngine;

public class ItemNotice : MonoBehaviour
{
    public UnityEngine.GameObject button;

    public UILabel titleLabel;

    public UILabel contentLabel;

    public UILabel buttonLabel;

    public UnityEngine.GameObject redPoint;

    public UISlicedSprite backgroundTexture;

    /// <summary>
    /// The row starts collapsed, so its content is capped at two lines until the first toggle.
    /// </summary>
    private bool collasped = true;

    private UIExpandableGrid grid;

    private ssADManager.AdInfo info;

    public bool Collasped
    {
        get
        {
            return this.collasped;
        }
        set
        {
            this.collasped = value;
            this.UpdateContent();
        }
    }

    /// <summary>
    /// Looks up the parent grid lazily if Awake found none, so a row placed under a grid later can
    /// still reposition it.
    /// </summary>
    public UIExpandableGrid Grid
    {
        get
        {
            if (this.grid == null)
            {
                this.grid = NGUITools.FindInParents<UIExpandableGrid>(base.gameObject);
            }
            return this.grid;
        }
    }

    private void Awake()
    {
        this.grid = NGUITools.FindInParents<UIExpandableGrid>(base.gameObject);
    }

    public void Start()
    {
        UnityEngine.Object.Destroy(base.GetComponent<UIPanel>());
    }

    public void Init(ssADManager.AdInfo info)
    {
        this.Reset();
        this.info = info;
        this.Refresh();
    }

    public void Refresh()
    {
        if (this.info == null)
        {
            return;
        }
        this.titleLabel.text =info.pureTitle;
        this.contentLabel.text =info.content;

        this.UpdateContent();
    }

    public void ToggleCollapsed()
    {
        this.Collasped = !this.Collasped;
    }

    public void UpdateContent()
    {
        if (info == null)
        {
            return;
        }
        if (!collasped)
        {
            // When expanded, the label is given unlimited lines and the row grows by its lines
            // beyond two. The height is 105 plus the extra lines times the label's y scale. For
            // example, 5 lines at scale 20 give 3 × 20 + 105 = 165, and the collider centre moves
            // down by half of the extra 60, to -30.
            contentLabel.maxLineCount = 0;
            Vector2 relativeSize = this.contentLabel.relativeSize;
            float extraLines = relativeSize.y - 2f;
            float y = contentLabel.transform.localScale.y;
            Vector3 localScale = backgroundTexture.transform.localScale;
            // Content of two lines or fewer would give a negative extra height, so it is clamped
            // to keep the collapsed height of 105.
            extraLines = Mathf.Max(extraLines, 0f);
            localScale.y = extraLines * y + 105f;
            backgroundTexture.transform.localScale = localScale;
            Bounds bounds = base.collider.bounds;
            BoxCollider boxCollider = base.collider as BoxCollider;
            if (boxCollider != null)
            {
                boxCollider.center = new Vector3(boxCollider.center.x, extraLines * y * -0.5f, boxCollider.center.z);
                boxCollider.size = new Vector3(boxCollider.size.x, extraLines * y + 105f, boxCollider.size.z);
            }
            if (!info.hasRead)
            {
                info.hasRead = true;
                if (MenuComponent<MenuMail>.HasInstance)
                {
                    MenuComponent<MenuMail>.Instance.UpdateUnreads();
                }
            }
        }
        else
        {
            // When collapsed, the content is capped at two lines, the height returns to 105 and
            // the collider is re-centred at the origin.
            contentLabel.maxLineCount = 2;
            Vector3 localScale = this.backgroundTexture.transform.localScale;
            localScale.y = 105f;
            this.backgroundTexture.transform.localScale = localScale;
            BoxCollider boxCollider = base.collider as BoxCollider;
            if (boxCollider != null)
            {
                boxCollider.center = Vector3.zero;
                boxCollider.size = new Vector3(boxCollider.size.x, 105f, boxCollider.size.z);
            }
        }
        NGUITools.SetActive(this.redPoint, !info.hasRead);
        // The open button is hidden when the URL is empty or the literal string "undefined".
        NGUITools.SetActive(this.button, !(string.IsNullOrEmpty(info.url) || info.url == "undefined"));
        if (this.Grid != null)
        {
            // Repositions the grid so that the rows below follow this row's new height.
            this.Grid.Reposition();
        }
    }

    private void Reset()
    {
        this.info = null;
    }

    /// <summary>
    /// Marks the entry read before opening its URL, so the refreshed mail menu no longer counts it
    /// as unread.
    /// </summary>
    public void OnOpen()
    {
        if (this.info != null)
        {
            this.info.hasRead = true;
            Application.OpenURL(this.info.url);
            if (MenuComponent<MenuMail>.HasInstance)
            {
                MenuComponent<MenuMail>.Refresh();
            }
        }
    }
}
