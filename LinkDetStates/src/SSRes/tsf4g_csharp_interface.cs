using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// A config-table record: ResourceManager.GetTDRData creates each record and lets it read
    /// itself from the table stream.
    /// </summary>
    public interface tsf4g_csharp_interface
    {
        TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer);
    }
}
