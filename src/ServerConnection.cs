/// <summary>
/// MasterServer is the zero member, so an unset field reads as MasterServer.
/// </summary>
public enum ServerConnection
{
    /// <summary>
    /// The client is connected to the MasterServer. Operations you send will affect all players/rooms.
    /// </summary>
    MasterServer,

    /// <summary>
    /// The client is connected to a GameServer (on the same machine as the MasterServer). Operations you send will only affect the current room.
    /// </summary>
    GameServer,

    /// <summary>
    /// The client is connected to the NameServer. This server lets you look up (actual) Photon Cloud game servers.
    /// </summary>
    NameServer
}
