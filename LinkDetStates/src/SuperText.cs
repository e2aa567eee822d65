/*
 * Lays out a string of plain text and brace-wrapped number tokens, such as "ab{12}cd", as child
 * labels and emoticon sprites. These flow left to right within FormatConfig's line width and line
 * count. ParseText resets the layout state, and GenerateMetaInfo splits the string into ordered
 * text and emoticon segments. ShowContent then destroys the old children and hands each segment to
 * CreateTextLabel or CreateEmoticon. Those two share one print cursor that moves right and wraps
 * downward, and they update m_Height, m_Width and m_GeneratedLineCnt as they go. Once the line
 * count passes lineCount nothing more is placed, and useDotEnd adds a trailing "..." label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/*
 * 描述：超级文本，可以输出各种格式的文本
 *  默认40字大小的文本按键 UI/Normal/SuperTextMetaText
 *  默认40字大小的表情按键 UI/Normal/SuperTextMetaEmoticon
 *  用法： 挂载的控件上加上UITable 如下格式设置，新建UISuperText类继承自SuperText对文本赋值"XXXX"或者"\{0\}\{1\}XXV\{3\}VVV\{4\}"等的带有特殊字符顺序数字的字符串
 *  
 *   formatConfig     = new FormatConfig();
        formatConfig.fontSize   = FontSize.Size28;
        formatConfig.lineMargin = 5;
        formatConfig.lineWidth = 320;
        formatConfig.lineCount = 5;
        formatConfig.defaultColor = "FFFFFF";
        formatConfig.useDotEnd = true;
 */

/// <summary>
/// 超级文本
/// </summary>
public class SuperText : MonoBehaviour
{
    /// <summary>
    /// 存单个数据段信息
    /// </summary>
    public class MetaTypeInfo
    {
        public string       info;
        public MetaType     type;

        public MetaTypeInfo(string text, MetaType tp)
        {
            info    = text;
            type    = tp;
        }
    }

    /// <summary>
    /// 文本操作
    /// </summary>
    public enum MetaType
    {
        Text,                       //文本
        Emoticon                    //表情
    };

    /// <summary>
    /// 字体大小
    /// </summary>
    public enum FontSize
    {
        Size16  = 16,
        Size18  = 18,
        Size20  = 20,
        Size24  = 24,
        Size28  = 28,
        Size32  = 32,
    };

    const uint EMOTICON_DEFAULT_WIDTH    = 36;
    const uint EMOTICON_DEFAULT_HEIGHT   = 36;
    /// <summary>
    /// CreateEmoticon strips these braces and MakeEmoticonTxt adds them, while GenerateMetaInfo
    /// matches literal braces in its own pattern, so the two have to agree.
    /// </summary>
    const string WRAP_SYMBOL_LEFT        = "{";
    const string WRAP_SYMBOL_RIGHT       = "}";
    const string SPRITE_NAME_PREFIX      = "";
    const string SPRITE_NAME_SUFFIX      = "";

    public FormatConfig m_Config;
    /// <summary>
    /// Holds the open colour tags carried from one wrapped piece of text to the next, most recent
    /// first. WrapDecodeTextLine pushes, reads and pops them.
    /// </summary>
    List<string> m_LastColorTags        = new List<string>();

    string m_OrinalText;//原文本
    bool   m_HasCaculateHeadLineHeight; //surperText最大的行高度
    /// <summary>
    /// Starts at 1 and may reach lineCount + 1. That value marks overflow, both for later segments
    /// and for the "..." label.
    /// </summary>
    uint   m_GeneratedLineCnt;          //已经生成的行数
    public float  m_Height;             //生成的高度 从下至上增长
    public float  m_Width;              //生成的最大宽度

    List<MetaTypeInfo> m_MetaInfoList;  //把控件拆分成为单个控件的列表

    Vector2 m_OriginalPrintPos          = Vector2.zero;//生成点
    /// <summary>
    /// The cursor moves right within a line. Each wrap returns x to the origin and lowers y by the
    /// line height plus lineMargin.
    /// </summary>
    Vector2 m_CurrentPrintPos           = Vector2.zero;//现在生成点位置

    String  m_TextMetaItemPrefabPath    = "UI/Normal/SuperTextMetaText";
    String  m_EmoticonMetaItemPrefabPath= "UI/Normal/SuperTextMetaEmoticon";

    public SuperText()
    {
    }

    public Vector2 GetCurrentPrintPos()
    {
        return m_CurrentPrintPos;
    }

    /// <summary>
    /// Fills m_MetaInfoList in reading order, so ParseText must create the list first. For example,
    /// "ab{12}cd" becomes text "ab", emoticon "{12}" and text "cd". With no token, the whole string
    /// is one text segment.
    /// </summary>
    void GenerateMetaInfo()
    {
        string remainder    = m_OrinalText;
        
        int textStartIndex  = 0;
        int textEndIndex    = 0;
        string tail;
        string info         = remainder;
        // Matches one or more digits inside braces; "{a}" or "{}" stays part of the text.
        string patternEmo   = @"\{" + @"\d\d*" + @"\}";
        MatchCollection mEmotices = null;

        if (!string.IsNullOrEmpty(remainder))
        {
            // A regex exception leaves mEmotices null, so the string falls through to a single
            // text segment.
            try
            {
                mEmotices   = Regex.Matches(remainder, patternEmo);
            }
            catch (Exception)
            {
            }
        }
        if (mEmotices != null && mEmotices.Count > 0)
        {
            string body;
            int mCnt = mEmotices.Count;
            for (int i = 0; i<mCnt; i++)
            {
                Match m   = mEmotices[i];
                body   = m.Value;
                // Matches arrive in order and info is cut after each one, so the first occurrence
                // in the remainder is the current match.
                textStartIndex  = info.IndexOf(body);
                textEndIndex    = textStartIndex + (string.IsNullOrEmpty(body) ? 0 : body.Length);
                if (textStartIndex > -1)
                {
                    tail   = info.Substring(0, textStartIndex);
                    if (!string.IsNullOrEmpty(tail))
                    {
                        m_MetaInfoList.Add(new MetaTypeInfo(tail, MetaType.Text));
                    }
                    if (!string.IsNullOrEmpty(body))
                    {
                        m_MetaInfoList.Add(new MetaTypeInfo(body, MetaType.Emoticon));
                    }
                    info = info.Substring(textEndIndex);
                }
            }
            if (!string.IsNullOrEmpty(info))
            {
                m_MetaInfoList.Add(new MetaTypeInfo(info, MetaType.Text));
            }
        }
        else
        {
            m_MetaInfoList.Add(new MetaTypeInfo(info, MetaType.Text));
        }
    }

    /// <summary>
    /// An empty value returns at once, leaving the previous children and measurements in place.
    /// </summary>
    public void ParseText(string value, FormatConfig config = null)
    {
        if (string.IsNullOrEmpty(value))
        {
            return;
        }
        m_Config            = config;
        if (m_Config == null)
        {
            m_Config        = new FormatConfig();
        }
		
        m_OrinalText        = value;
        // Line counting starts at 1 because the first line exists before anything is placed.
        m_GeneratedLineCnt  = 1;
        m_HasCaculateHeadLineHeight = false;
        m_Height            = 0;
        m_Width             = 0;

        m_OriginalPrintPos  = Vector2.zero;
        m_CurrentPrintPos   = Vector2.zero;

        // Only the first line is indented, since every wrap resets x to m_OriginalPrintPos.x.
        if (m_Config.headLineMarginLeft > 0)
        {
            m_CurrentPrintPos.x = m_Config.headLineMarginLeft;
        }

        m_MetaInfoList      = new List<MetaTypeInfo>();//分拆开
        GenerateMetaInfo();

        ShowContent();
    }

    ///<summary>
    ///for UITable
    ///<summary>
    public float GetHeight()
    {
        return m_Height;
    }

    ///<summary>
    ///获取在FormatConfig的lineWidth限制条件下，文本所占的最大行数
    ///<summary>
    public uint GetGenerateLineCnt()
    {
        return m_GeneratedLineCnt;
    }

    void ShowContent()
    {
        // Children are detached before Destroy because Unity destroys objects at the end of the
        // frame. Without detaching, childCount would never fall and the loop would not end.
        while (transform.childCount > 0)
        {
            Transform child = transform.GetChild(0);
            child.parent = null;
            GameObject.Destroy(child.gameObject);
        }

        int count   = m_MetaInfoList.Count;
        MetaTypeInfo typeInfo;

        for (int index = 0; index<count; index++)
        {
            typeInfo    = m_MetaInfoList[index];
            switch (typeInfo.type)
            {
                case MetaType.Text:
                    CreateTextLabel(typeInfo.info);
                    break;
                case MetaType.Emoticon:
                    CreateEmoticon(typeInfo.info);
                    break;
            }
        }

        if (m_Config.useDotEnd)
        {
            // Overflow shows up as the line counter having passed lineCount, which happens when
            // text or an emoticon needed one more line than allowed.
            if (m_GeneratedLineCnt > m_Config.lineCount)
            { 
                // The dots go 2 units to the right of the furthest x reached on any line, at the
                // first line's y.
                Vector2 printPos   = new Vector2(m_OriginalPrintPos.x + m_Width + 2, m_OriginalPrintPos.y);
                
                //生成一个text物体
                
                GameObject item     = Instantiate(Resources.Load(m_TextMetaItemPrefabPath)) as GameObject;
                if (null == item)
                {
                    return;
                }
                item.name           = "txtDotEnd";
                NGUITools.SetLayer(item, gameObject.layer);
                Transform absItemTransform   = item.transform;
                absItemTransform.parent      = transform;
                absItemTransform.localScale  = new Vector3((int)m_Config.fontSize, (int)m_Config.fontSize);
                absItemTransform.localPosition = printPos;
                //设置文本信息
                UILabel label       = item.GetComponent<UILabel>();
                if (null == label)
                {
                    return;
                }
                
                label.maxLineCount      = 1;
                label.supportEncoding   = false;
                label.text              = "...";
            }
        }
        
    }
    //为了截行
    string WrapDecodeTextLine(string text)
    {
        // Balances NGUI colour tags in one wrapped piece, so a colour opened on an earlier line
        // carries over. Openers beyond the number of [-] closers are pushed onto m_LastColorTags
        // and closed here: "[ff0000]red" returns "[ff0000]red[-]". Extra closers reopen saved tags
        // in front and then pop them, so a following "blue[-]" becomes "[ff0000]blue[-]". Balanced
        // pieces are wrapped in the latest saved tag.
        string remainder    = text;
        string patternColor = @"\[[0-9a-fA-F]{6}\]";
        MatchCollection mColors     = null;
        string patternColorEnd      = @"\[\-\]";
        MatchCollection mColorEnds  = null;

        if (!string.IsNullOrEmpty(text))
        {
            try
            {
                mColors     = Regex.Matches(text, patternColor);
                mColorEnds  = Regex.Matches(text, patternColorEnd);
            }
            catch (Exception)
            {
            }
        }
        int mColorCnt   = 0;
        if (null != mColors)
        {
            mColorCnt   = mColors.Count;
        }
        int mColorEndCnt    = 0;
        if (null != mColorEnds)
        {
            mColorEndCnt    = mColorEnds.Count;
        }
        if (mColorCnt > mColorEndCnt)
        {
            // Openers at indices past the closer count are treated as the unclosed ones, and each
            // gets its own [-] appended.
            for (int i = mColorEndCnt; i < mColorCnt; i++)
            {
                Match m         = mColors[i];
                string matchStr = m.Value;
                m_LastColorTags.Insert(0, matchStr);
                remainder       = remainder + "[-]";
            }
        }
        else if (mColorEndCnt > mColorCnt)
        {
            int m2n         = mColorEndCnt - mColorCnt;
            int remainNeedCnt = m2n;//仍然需要的[-]个数
            //使用之前的，如果用完了则使用lasttagscnt - 1
            int lastTagsCnt   = m_LastColorTags.Count;
            if (lastTagsCnt > 0)
            {
                for (int i = 0; i < lastTagsCnt; i++)
                {
                    remainder     = m_LastColorTags[i] + remainder;
                    remainNeedCnt--;
                    if (0 == remainNeedCnt)
                    {
                        break;
                    }
                }
                // When more closers remain than there are saved tags, the latest saved tag is
                // prepended once more for each.
                for (int i = 0; i < remainNeedCnt; i++)
                {
                    remainder     = m_LastColorTags[0] + remainder;
                }
                for (int i = 0; i < m2n; i++)
                {
                    if (m_LastColorTags.Count > 0)
                        m_LastColorTags.RemoveAt(0);
                }
            }

        }
        else if (mColorCnt == mColorEndCnt)
        {
            int lastTagsCnt = m_LastColorTags.Count;
            if (lastTagsCnt > 0)
            {
                // Only the latest tag is applied here, and it stays saved for later pieces.
                remainder   = m_LastColorTags[0] + remainder + "[-]";
            }
        }
        return remainder;
    }

    /// <summary>
    /// Puts as much of value as fits on the current line into one label, then recurses on a new
    /// line with the rest until lineCount is reached. For example, with lineCount 1 and text that
    /// wraps to two lines, the first line is shown and m_GeneratedLineCnt ends at 2. That lets
    /// ShowContent add "...".
    /// </summary>
    public void CreateTextLabel(string value)
    {
        // Once the line limit is passed, every later segment is skipped.
        if (m_GeneratedLineCnt > m_Config.lineCount)
        {
            return;
        }
        //生成一个text物体
        
        GameObject item         = Instantiate(Resources.Load(m_TextMetaItemPrefabPath)) as GameObject;
        if (null == item)
        {
            return;
        }
        item.name               = "txt";
        NGUITools.SetLayer(item, gameObject.layer);
        Transform absItemTransform   = item.transform;
        absItemTransform.parent      = transform;
        absItemTransform.localScale  = new Vector3((int)m_Config.fontSize, (int)m_Config.fontSize);
        absItemTransform.localPosition = Vector3.zero;
        
        //设置文本信息
        UILabel label       = item.GetComponent<UILabel>();
        if (null == label)
        {
            return;
        }        
        label.maxLineCount          = (int)m_Config.lineCount;
        label.supportEncoding       = true;
        label.text                  = string.Empty;
        // Only the first element placed adds its height here; later lines add theirs when
        // wrapping.
        if (!m_HasCaculateHeadLineHeight)
        {
            m_HasCaculateHeadLineHeight = true;
            m_Height                 += label.GetSizeY();
        }
        String textLeft             = string.Empty;
        String outStr               = string.Empty;
        // Dividing the remaining line width in pixels by the font-size scale gives the width in
        // the font's own units. For example, lineWidth 200, cursor 56 and size 24 give 6. A cursor
        // past lineWidth is clamped to 0.
        float maxTextLabelWidth     = (m_Config.lineWidth - m_CurrentPrintPos.x) / label.transform.localScale.y;
        if (maxTextLabelWidth < 0)
        {
            maxTextLabelWidth       = 0;
        }
        // The 99-line allowance lets WrapText break the whole value, but only its first line is
        // kept for this label.
        textLeft                    = label.font.WrapText(value, maxTextLabelWidth, 99, true, label.symbolStyle);
        int index                   = textLeft.IndexOf("\n");
        if (index > -1)
        {
            outStr                  = textLeft.Substring(0, index);
        } 
        else
        {
            outStr                  = textLeft;
        }
        // When defaultColor is set, the line is wrapped in that colour outside the carried tags.
        if (!string.IsNullOrEmpty(m_Config.defaultColor))
        {
            label.text              = "["+m_Config.defaultColor+"]" + WrapDecodeTextLine(outStr) + "[-]";
        }
        else
        {
            label.text              = WrapDecodeTextLine(outStr);
        }
        label.gameObject.transform.localPosition    = new Vector3(m_CurrentPrintPos.x, m_CurrentPrintPos.y, label.gameObject.transform.localPosition.z);
        // The cursor advances by the label's measured width, and m_Width keeps the furthest x
        // reached on any line.
        m_CurrentPrintPos.x         += label.GetSizeX();
        m_Width                  = Mathf.Max(m_CurrentPrintPos.x, m_Width);
        //剩余的
        textLeft                    = textLeft.Remove(0, outStr.Length);
        if (textLeft.Length > 0)
        {
            m_GeneratedLineCnt++;
            // The counter rises even when the limit stops the recursion; this is how overflow is
            // recorded.
            if (m_GeneratedLineCnt <= m_Config.lineCount)
            {
                m_CurrentPrintPos.x     = m_OriginalPrintPos.x;
                m_CurrentPrintPos.y    -= m_Config.lineMargin + label.GetSizeY();
                m_Height              += m_Config.lineMargin + label.GetSizeY();
                textLeft                = textLeft.Replace("\n", string.Empty);
                CreateTextLabel(textLeft);
            }
        }
    }

    /// <summary>
    /// Places one emoticon sprite, first wrapping to a new line if it would not fit, and counts the
    /// line it lands on. Its width and height equal the font-size scale.
    /// </summary>
    public void CreateEmoticon(string value)
    {
        if (m_GeneratedLineCnt > m_Config.lineCount)
        {
            return;
        }
        //生成一个emoticon物体

        GameObject item         = Instantiate(Resources.Load(m_EmoticonMetaItemPrefabPath)) as GameObject;
        if (null == item)
        {
            return;
        }
        item.name               = "emoticon";
        NGUITools.SetLayer(item, gameObject.layer);
        Transform absItemTransform   = item.transform;
        absItemTransform.parent      = transform;
        absItemTransform.localScale  = new Vector3((int)m_Config.fontSize, (int)m_Config.fontSize);
        absItemTransform.localPosition= Vector3.zero;
        if (!m_HasCaculateHeadLineHeight)
        {
            m_HasCaculateHeadLineHeight = true;
            m_Height                 += absItemTransform.localScale.y;
        }
        //设置表情信息
        UISprite spr                = item.GetComponent<UISprite>();
        if (null == spr)
        {
            return;
        }

        // Braces are stripped from the token, so "{12}" gives 12, and the number then goes through
        // MakeSpriteName.
        string istr                 = value.Replace(WRAP_SYMBOL_LEFT, string.Empty);
        istr                        = istr.Replace(WRAP_SYMBOL_RIGHT, string.Empty);
        spr.spriteName              = MakeSpriteName(istr);
        // A lineWidth of 0 turns off wrapping for emoticons.
        if (m_Config.lineWidth != 0)
        {
            if (m_Config.lineWidth < m_CurrentPrintPos.x + absItemTransform.localScale.x)
            {
                m_CurrentPrintPos.x     = m_OriginalPrintPos.x;
                m_CurrentPrintPos.y    -= m_Config.lineMargin + absItemTransform.localScale.y;
                m_Height              += m_Config.lineMargin + absItemTransform.localScale.y;
                m_GeneratedLineCnt++;
            }
        }
        spr.transform.localPosition = new Vector3(m_CurrentPrintPos.x, m_CurrentPrintPos.y, spr.transform.localPosition.z);
        // The step includes a gap of a quarter of the size: at size 24 the cursor moves 30.
        m_CurrentPrintPos.x         += absItemTransform.localScale.x + absItemTransform.localScale.x / 4;
        m_Width                  = Mathf.Max(m_CurrentPrintPos.x, m_Width);

        // An emoticon that wrapped past lineCount is removed, but the counter keeps the overflow.
        if (m_GeneratedLineCnt > m_Config.lineCount)
        {
            Destroy(item);
        }
    }

    /// <summary>
    /// Builds the brace token that GenerateMetaInfo turns into an emoticon; for example, 5 gives
    /// "{5}". Non-digit input stays plain text.
    /// </summary>
    public static string MakeEmoticonTxt(string spriteNameNum)
    {
        string rs = WRAP_SYMBOL_LEFT + spriteNameNum + WRAP_SYMBOL_RIGHT;
        return rs;
    }

    public static string MakeSpriteName(string spriteNameNum)
    {
        string rs = SPRITE_NAME_PREFIX + spriteNameNum + SPRITE_NAME_SUFFIX;
        return rs;
    }

    /// <summary>
    /// Reverses MakeSpriteName by removing SPRITE_NAME_PREFIX and SPRITE_NAME_SUFFIX wherever they
    /// occur. Each is skipped when empty, since String.Replace rejects an empty search string.
    /// </summary>
    public static string GetNumInSpriteName(string spriteFullName)
    {
        if (!string.IsNullOrEmpty(SPRITE_NAME_PREFIX))
        {
            spriteFullName  = spriteFullName.Replace(SPRITE_NAME_PREFIX, string.Empty);
        }
        if (!string.IsNullOrEmpty(SPRITE_NAME_SUFFIX))
        {
            spriteFullName  = spriteFullName.Replace(SPRITE_NAME_SUFFIX, string.Empty);
        }
        return          spriteFullName;
    }

    /// <summary>
    /// 格式设置
    /// </summary>
    public class FormatConfig
    {
        public FontSize fontSize    = FontSize.Size24;
        public float lineMargin     = 2;           //行间距
        /// <summary>
        /// Used as the pixel limit for both text and emoticons.
        /// </summary>
        public uint lineWidth       = 200;	        //行宽度，以像素为单位（很重要）
        public uint lineCount       = 1;           //最大行数
        public bool decode          = false;       //颜色解码
        public string defaultColor  = string.Empty;
        public float headLineMarginLeft = 0;        //缩进像素
        public bool useDotEnd       = false;        //是否在末尾加上...号
	};
}
