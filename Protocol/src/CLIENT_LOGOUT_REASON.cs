namespace Protocol
{
/// <summary>Reason byte of the logout request (Network.SendLogoutMsg); no value is named by the game.</summary>
public enum CLIENT_LOGOUT_REASON
{
}
}
