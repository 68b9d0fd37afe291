/// <summary>
/// Classifies left stick input into horizontal and vertical halves, each with a neutral value.
/// </summary>
public enum InputHemisphereHorizontalLeftStick
{
    Neutral,
    Right,
    Left
}

public enum InputHemisphereVerticleLeftStick
{
    Neutral,
    Upper,
    Lower
}
