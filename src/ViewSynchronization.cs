/// <summary>
/// Numbers are explicit. Off is zero, so an unset value disables synchronization.
/// </summary>
public enum ViewSynchronization
{
    /// <summary>No synchronization.</summary>
    Off = 0,

    /// <summary>New C# UNET-style HLAPI reliable delta compressed.</summary>
    ReliableDeltaCompressed = 1,

    /// <summary>Unreliable stream of data (when packages get lost they get newer ones instead of the lost ones; old ones are not sent again).</summary>
    Unreliable = 2,

    /// <summary>Send data only if it changed (reliably; "quiet" when no change happens).</summary>
    UnreliableOnChange = 3
}
