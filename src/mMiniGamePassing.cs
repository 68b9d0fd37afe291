/*
 * Match interface for a passing drill: the local team is built in the Passing_Training formation
 * against a visitor team built from the Empty formation. Start creates both teams and sets Init.
 * InitScene spawns the ball held by the local Midfielder_1, puts the camera in midfield, hides the
 * shot clock and sets Playing. Each frame only the local team's pass target is updated, and goals
 * do nothing.
 */
using UnityEngine;

public class mMiniGamePassing : mMatchInterface {
	private mTeam _Team_1;
	private mTeam _Team_2;

	public void Start () {
		_Team_1 = new mTeam (0, GameController.instance._Team_Data);
		_Team_2 = new mTeam (1, GameController.instance.enemy_Team_Data);
		MatchStateManager.instance.SetState (MatchStateManager.Match_State.Init);
	}

	public void UpdateMatchInterface () {
		if (_Team_1 != null) {
			// No team AI runs here; only the pass target is refreshed, and that stops once the
			// local team is cleared.
			_Team_1.GetAI ().UpdatePassTarget ();
		}
	}

	public bool EarnsCoins () {
		return false;
	}

	public void InitScene () {
		_Team_1.GetAI ().SetDefenseFormation (new mFormation (mFormationManager.instance.GetFormation ("Passing_Training"), _Team_1));
		_Team_1.GetAI ().SetOffensiveFormation (new mFormation (mFormationManager.instance.GetFormation ("Passing_Training"), _Team_1));
		_Team_1.GetAI ().SetCurrentFormation (new mFormation (mFormationManager.instance.GetFormation ("Passing_Training"), _Team_1), false);
		_Team_1.BuildPlayers (false);
		_Team_1.GetAI ().BuildTriangles ();

		_Team_2.GetAI ().SetDefenseFormation (new mFormation (mFormationManager.instance.GetFormation ("Empty"), _Team_2));
		_Team_2.GetAI ().SetOffensiveFormation (new mFormation (mFormationManager.instance.GetFormation ("Empty"), _Team_2));
		_Team_2.GetAI ().SetCurrentFormation (new mFormation (mFormationManager.instance.GetFormation ("Empty"), _Team_2), false);
		_Team_2.BuildPlayers (false);
		_Team_2.GetAI ().BuildTriangles ();

		_Team_1.SetDefaultAITargets (_Team_2);
		_Team_2.SetDefaultAITargets (_Team_1);

		MatchController.instance.GenerateBall (MatchController.instance.Ball_Visitor_Forward);
		mBall.instance.ForceBallChange (_Team_1.Midfielder_1.GetObject ());
		MatchInputManager.instance.ChangeInputState (new mMatchInputGeneral ());

		mMatchCamera matchCamera = new mMatchCamera ();
		// EnterMidfield is called on the same instance after it is installed, so the camera that
		// MatchCamera drives starts in midfield.
		MatchCamera.instance.SetCameraInterface (matchCamera);
		matchCamera.EnterMidfield ();

		mMatchUI.instance.DisableShotClock ();
		MatchStateManager.instance.SetState (MatchStateManager.Match_State.Playing);
	}

	public void ScoreGoal (int team_ID) {
	}

	private void HandleScoreFlag () {
	}

	public mTeam GetLocalTeam () {
		return _Team_1;
	}

	public mTeam GetVisitorTeam () {
		return _Team_2;
	}

	public void EndMatch () {
	}

	public bool isOnlineGame () {
		return false;
	}

	public void ClearVisitorTeam () {
		// After clearing, GetVisitorTeam returns null.
		_Team_2.player_List = null;
		_Team_2 = null;
	}

	public void ClearLocalTeam () {
		_Team_1.player_List = null;
		_Team_1 = null;
	}
}
