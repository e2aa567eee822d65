// Stand-in for NGUI 2.x: text helpers (UITextList, TypewriterEffect) that write into a UILabel.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the last maxEntries lines and shows them, one per line, in textLabel.</summary>
public class UITextList : MonoBehaviour
{
    public UILabel textLabel;
    public int maxEntries = 50;

    readonly List<string> mParagraphs = new List<string>();

    public void Add(string text)
    {
        mParagraphs.Add(text ?? "");
        while (maxEntries > 0 && mParagraphs.Count > maxEntries) mParagraphs.RemoveAt(0);
        UpdateLabel();
    }

    public void Clear()
    {
        mParagraphs.Clear();
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (textLabel == null) textLabel = GetComponent<UILabel>();
        if (textLabel != null) textLabel.text = string.Join("\n", mParagraphs);
    }
}

/// <summary>
/// Types the label's text out: on its first update it takes the full text (mText) and then shows
/// charsPerSecond more characters each second; once all are shown it removes itself.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 40;
    public string mText;

    UILabel mLabel;
    int mOffset;
    float mCharTime;

    void Update()
    {
        if (mLabel == null)
        {
            mLabel = GetComponent<UILabel>();
            if (mLabel == null)
            {
                Destroy(this);
                return;
            }
            mText = mLabel.text;
            mOffset = 0;
            mCharTime = 1f;
            mLabel.text = "";
        }

        if (mOffset < mText.Length)
        {
            // The first character shows at once, the rest at charsPerSecond.
            int add = Mathf.FloorToInt(mCharTime);
            if (add > 0)
            {
                mCharTime -= add;
                mOffset = Mathf.Min(mText.Length, mOffset + add);
                mLabel.text = mText.Substring(0, mOffset);
            }
            mCharTime += Time.deltaTime * Mathf.Max(1, charsPerSecond);
        }
        else
        {
            Destroy(this);
        }
    }
}
