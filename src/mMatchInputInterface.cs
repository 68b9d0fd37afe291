/// <summary>
/// Match input handler with a per-update method and state enter/exit hooks.
/// </summary>
public interface mMatchInputInterface
{
	void UpdateInput();

	void EnterState();

	void ExitState();
}
