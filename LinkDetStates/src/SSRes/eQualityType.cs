namespace SSRes
{
    public enum eQualityType
    {
        /// <summary>
        /// Starts at 1, so a default eQualityType value of 0 has no name.
        /// </summary>
        QUALITY_1 = 1,
    }
}
