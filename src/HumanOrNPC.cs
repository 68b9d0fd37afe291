/// <summary>
/// Marks a player as human-controlled or an NPC.
/// </summary>
public enum HumanOrNPC
{
	Human,
	NPC
}
