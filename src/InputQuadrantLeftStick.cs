/// <summary>
/// Left stick quadrant, or neutral when the stick is centered.
/// </summary>
public enum InputQuadrantLeftStick
{
	Neutral,
	UpperRight,
	UpperLeft,
	LowerRight,
	LowerLeft
}
