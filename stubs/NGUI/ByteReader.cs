// Stand-in for NGUI 2.x: ByteReader, reads a "key = value" text table (one pair a line; "//" comments
// and blank lines skipped; "\n" in a value becomes a line break) into a dictionary.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ByteReader
{
    private readonly string[] mLines;

    public ByteReader(byte[] bytes)
    {
        mLines = bytes == null ? new string[0] : Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF').Split('\n');
    }

    public ByteReader(TextAsset asset) : this(asset == null ? null : asset.bytes) { }

    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        foreach (string raw in mLines)
        {
            string line = raw.TrimEnd('\r');
            if (line.Length == 0 || line.StartsWith("//")) continue;
            int eq = line.IndexOf('=');
            if (eq <= 0) continue;
            string key = line.Substring(0, eq).Trim();
            string val = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            dict[key] = val;
        }
        return dict;
    }
}
