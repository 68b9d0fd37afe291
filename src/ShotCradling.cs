/// <summary>
/// Two-state flag for whether the player is shot cradling or not.
/// </summary>
public enum ShotCradling
{
        ShotCradling,
        NotShotCradling
}
