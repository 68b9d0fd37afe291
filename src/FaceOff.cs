/// <summary>
/// Face-off state: active, struggling, or inactive.
/// </summary>
public enum FaceOff
{
    Active,
    Struggling,
    Inactive
}
