/// <summary>
/// Two-state flag for whether the player is pass cradling or not.
/// </summary>
public enum PassCradling
{
        PassCradling,
        NotPassCradling
}
