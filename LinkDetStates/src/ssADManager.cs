using System;
using System.Text;

/// <summary>
/// Announcements (ads) shown in the notice list, and the language-tagged text format the server
/// uses for their links: "##Language##text##" names the language the text is for.
/// </summary>
public class ssADManager
{
    public const string LanguageSeparator = "##";

    /// <summary>
    /// One announcement. The title may hold NGUI colour codes ("[ff0000]", "[-]"); pureTitle is the
    /// title without them.
    /// </summary>
    public class AdInfo
    {
        public string title;
        public string pureTitle;
        public string content;
        public string url;
        public bool hasRead;

        public AdInfo(string title, string content, string url)
        {
            this.title = title ?? string.Empty;
            this.pureTitle = StripColorCodes(this.title);
            this.content = content ?? string.Empty;
            this.url = url;
            this.hasRead = false;
        }
    }

    /// <summary>
    /// Splits "##Language##text##" into its parts ("", language, text, ""); false when the text
    /// has no language tag.
    /// </summary>
    public static bool SplitTextWithLanguage(string text, out string[] parts)
    {
        parts = null;
        if (string.IsNullOrEmpty(text) || text.IndexOf(LanguageSeparator, StringComparison.Ordinal) < 0)
        {
            return false;
        }
        parts = text.Split(new string[] { LanguageSeparator }, StringSplitOptions.None);
        return parts.Length > 1;
    }

    /// <summary>
    /// Removes NGUI colour codes: "[rrggbb]" and "[-]".
    /// </summary>
    public static string StripColorCodes(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] == '[')
            {
                if (i + 2 < text.Length && text[i + 1] == '-' && text[i + 2] == ']')
                {
                    i += 3;
                    continue;
                }
                if (i + 7 < text.Length && text[i + 7] == ']' && IsHex(text, i + 1, 6))
                {
                    i += 8;
                    continue;
                }
            }
            sb.Append(text[i]);
            i++;
        }
        return sb.ToString();
    }

    private static bool IsHex(string text, int start, int count)
    {
        for (int i = start; i < start + count; i++)
        {
            char c = text[i];
            bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
            if (!hex)
            {
                return false;
            }
        }
        return true;
    }
}
