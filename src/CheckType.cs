/// <summary>
/// Two check kinds, crosse or poke, used to pick a defensive check.
/// </summary>
public enum CheckType
{
	Crosse,
	Poke
}
