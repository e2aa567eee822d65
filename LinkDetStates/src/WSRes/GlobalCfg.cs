namespace WSRes
{
    /// <summary>
    /// Global config of the world server.
    /// </summary>
    public static class GlobalCfg
    {
        /// <summary>
        /// Bit index in CSReqGetGlobalCfgPara.ullFlag of a global-config section.
        /// </summary>
        public enum ENMGLOBALCFG
        {
            enmGlobalCFG_FireBox = 20,
            enmGlobalCFG_FireCom = 21,
        }
    }
}
