/// <summary>
/// Match controller contract covering setup, scoring, team access and clearing, match end, coin
/// earning and online checks.
/// </summary>
public interface mMatchInterface
{
	void UpdateMatchInterface();

	void Start();

	void InitScene();

	void ScoreGoal(int team_ID);

	mTeam GetLocalTeam ();

	mTeam GetVisitorTeam ();

	void EndMatch();

	bool EarnsCoins();

	bool isOnlineGame();

	void ClearVisitorTeam ();
	void ClearLocalTeam ();
} 
