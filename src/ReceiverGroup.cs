/// <summary>
/// Byte-valued receiver targets: others, all, or the master client.
/// </summary>
public enum ReceiverGroup : byte
{
    Others = 0,

    All = 1,

    MasterClient = 2
}
