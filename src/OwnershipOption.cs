/// <summary>
/// How object ownership is handled: fixed, takeover, or on request.
/// </summary>
public enum OwnershipOption
{
    Fixed,
    Takeover,
    Request
}
