/// <summary>
/// Enumerations for the socket lifecycle and the network transport, plus delegates for socket
/// events and socket errors.
/// </summary>
public enum SocketState
{
    StateInit = 0,
    StateConnecting = 1,
    StateConnected = 2,
    StateShutDown = 3,
    StateSocketError = 4,
}

public enum NetworkID
{
    ENetworkID_UNKNOW = 0,
    ENetworkID_TCP = 1,
    ENetworkID_IR_TCP = 2,
    ENetworkID_IR_UDP = 3, // Reliable UDP
}

public delegate void TConndSocketEventDelegate();
/// <summary>
/// Handlers receive the error as an int code.
/// </summary>
public delegate void TConndSocketErrorHandleDelegate(int errorCode);
