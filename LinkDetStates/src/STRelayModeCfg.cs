/// <summary>
/// Relay-mode config as the client holds it between server updates; the same record the server
/// sends in RelayModeCfg.
/// </summary>
public class STRelayModeCfg : Protocol.RelayModeCfg
{
}
