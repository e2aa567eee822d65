// Replacement for tsf4g_tdr_csharp (the TDR runtime): helpers for the fixed byte-array C strings.
namespace tsf4g_tdr_csharp
{
    public class TdrTypeUtil
    {
        // Bytes before the first 0 (the whole array when there is none).
        public static int cstrlen(byte[] str)
        {
            if (str == null)
            {
                return 0;
            }
            int i = 0;
            while (i < str.Length && str[i] != 0)
            {
                i++;
            }
            return i;
        }
    }
}
