/// <summary>
/// Options to define how Join should work for this player.
/// </summary>
/// <remarks>This affects how the room members react to a leaving of this player (e.g. fail or stay) and how the player can return to the room (via join or rejoin).</remarks>
public enum JoinMode : byte
{
    /// <summary>
    /// The current value of Player.IsPersistent will "rule" the rejoin behaviour: For non-persistent players, a re-join can only success with the same peer/connection. A persistent player can rejoin without being the same client (e.g. PlayerID). A persistnet player can be rejoined via Room.JoinRoom or Room.Join(), while a non-persistent player can only be re-activated via Rejoin!
    /// </summary>
    Default = 0,

    /// <summary>
    /// When the room is joined, it will create a room with the join-parameters if the room doesn't exist.
    /// </summary>
    CreateIfNotExists = 1,

    /// <summary>
    /// Will rejoin the player (can rejoin non-persistent), or just join if the player doesn't exist.
    /// </summary>
    JoinOrRejoin = 2,

    /// <summary>
    /// Only a rejoin is executed. If the player was active in the room, it returns the room's data in OnJoinedRoom.
    /// </summary>
    RejoinOnly = 3,
}


/// <summary>
/// Internally used to select the type of Join to execute.
/// </summary>
internal enum JoinType
{
    /// <summary>Used in CreateRoom.</summary>
    CreateRoom = 0,

    /// <summary>Used in JoinRoom.</summary>
    JoinRoom = 1,

    /// <summary>Used in JoinRandomRoom.</summary>
    JoinRandomRoom = 2,

    /// <summary>Used in JoinOrCreateRoom.</summary>
    JoinOrCreateRoom = 3
}
