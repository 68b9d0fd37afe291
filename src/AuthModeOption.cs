/// <summary>
/// Names three authentication mode choices, one with a WSS variant.
/// </summary>
public enum AuthModeOption
{
    Auth,
    AuthOnce,
    AuthOnceWss
}
