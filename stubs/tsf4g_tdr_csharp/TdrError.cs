// Replacement for tsf4g_tdr_csharp (the TDR runtime): the error codes that pack/unpack return and their texts.
namespace tsf4g_tdr_csharp
{
    public class TdrError
    {
        public enum ErrorType
        {
            TDR_NO_ERROR = 0,
            TDR_ERR_SHORT_BUF_FOR_WRITE = -1,
            TDR_ERR_SHORT_BUF_FOR_READ = -2,
            TDR_ERR_STR_LEN_TOO_BIG = -3,
            TDR_ERR_STR_LEN_TOO_SMALL = -4,
            TDR_ERR_STR_LEN_CONFLICT = -5,
            TDR_ERR_MINUS_REFER_VALUE = -6,
            TDR_ERR_REFER_SURPASS_COUNT = -7,
            TDR_ERR_ARG_IS_NULL = -8,
            TDR_ERR_CUTVER_TOO_SMALL = -9,
            TDR_ERR_CUTVER_CONFILICT = -10,
        }

        public static string getErrorString(ErrorType errorCode)
        {
            switch (errorCode)
            {
                case ErrorType.TDR_NO_ERROR: return "no error";
                case ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE: return "buffer too small for writing";
                case ErrorType.TDR_ERR_SHORT_BUF_FOR_READ: return "buffer too small for reading";
                case ErrorType.TDR_ERR_STR_LEN_TOO_BIG: return "string length exceeds its maximum";
                case ErrorType.TDR_ERR_STR_LEN_TOO_SMALL: return "string length is below its minimum";
                case ErrorType.TDR_ERR_STR_LEN_CONFLICT: return "string length conflicts with its terminator";
                case ErrorType.TDR_ERR_MINUS_REFER_VALUE: return "refer value is negative";
                case ErrorType.TDR_ERR_REFER_SURPASS_COUNT: return "refer value exceeds the array count";
                case ErrorType.TDR_ERR_ARG_IS_NULL: return "argument is null";
                case ErrorType.TDR_ERR_CUTVER_TOO_SMALL: return "cut version is below the base version";
                case ErrorType.TDR_ERR_CUTVER_CONFILICT: return "cut version conflicts with the data";
                default: return "unknown TDR error " + (int)errorCode;
            }
        }
    }
}
