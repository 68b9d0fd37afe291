/// <summary>
/// Connection lifecycle states, from disconnected through connecting, connected and application
/// initialization.
/// </summary>
public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}
