/// <summary>
/// Active or inactive state flag for goalie movement.
/// </summary>
public enum GoalieMove
{
	Active,
	Inactive
}
