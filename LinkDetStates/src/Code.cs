/// <summary>
/// Kinds of redeem codes (the type byte of a code made by BasicAlgorithm.CodeGenerator).
/// </summary>
public class Code
{
    public enum CODETYPE
    {
        /// <summary>
        /// A code standing for a special key batch (see ssExchangeCodeData.GetSpecialKeyBatchNum).
        /// </summary>
        SPECIAL_KEY = 1,
    }
}
