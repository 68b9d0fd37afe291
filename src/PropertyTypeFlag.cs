using System;

/// <summary>
/// Values for the flag that defines which event except to reset the for PhotonView.ResetOwnershipTransfer.
/// </summary>
[System.Flags]
public enum PropertyTypeFlag : byte
{
    /// <summary>No event triggers a reset for ownership transfer flags.</summary>
    None = 0x00,

    /// <summary>Use this when a game should end to reset all ownership transfer flags in 'Game' (you do not need to clean up buffered events in that case).</summary>
    Game = 0x01,

    /// <summary>Use this when an actor leaves to reset all ownership transfer flags in 'Actor'.</summary>
    Actor = 0x02,

    /// <summary>This is the default, resets all ownership transfer flags in 'Game' and 'Actor'.</summary>
    GameAndActor = Game | Actor
}
