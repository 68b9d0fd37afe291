/// <summary>
/// Options of possible strategies how to find random rooms.
/// </summary>
/// <remarks>
/// Used when calling OpJoinRandomRoom which makes use of server-side filtering according to the set matchmaking properties.
/// </remarks>
public enum MatchmakingMode : byte
{
    /// <summary>Fills up rooms (oldest first) to get players together as fast as possible. Default.</summary>
    /// <remarks>Makes most sense with MaxPlayers > 0 and games that can only start with more players.</remarks>
    FillRoom = 0,

    /// <summary>Distributes players across available rooms sequentially but takes filter into account. Without filter, rooms get all players. </summary>
    /// <remarks>Makes sense typically for games with MaxPlayers > 0 and when you want to keep the number of players similar in all rooms.</remarks>
    SerialMatching = 1,

    /// <summary>Selects a room randomly from the fitting rooms. No distribution logic is used. Makes most sense for large number of rooms that all have the same framework.</summary>
    /// <remarks>With this setting, RoomOptions are used only when the room gets created implicitly by this client. Explicit room creation will not use them.</remarks>
    RandomMatching = 2
}
