/// <summary>
/// Lean direction: default, left or right.
/// </summary>
public enum LeanDirection
{
	Default,
	Left,
	Right
}
