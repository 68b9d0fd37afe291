/// <summary>
/// Log verbosity levels: errors only, informational, or full.
/// </summary>
public enum PhotonLogLevel
{
    ErrorsOnly,

    Informational,

    Full
}
