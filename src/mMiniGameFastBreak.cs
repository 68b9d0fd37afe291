/*
 * Match interface for a fast-break drill that earns no coins and is not played online. Start
 * builds local team 0 and visitor team 1 from GameController data and sets Init, and InitScene
 * later places both teams and the ball and switches to Playing. While the teams exist,
 * UpdateMatchInterface runs both teams' AI each frame, and goals go straight to MatchStateManager.
 */
using UnityEngine;

public class mMiniGameFastBreak : mMatchInterface {
	public mTeam _Team_1;
	public mTeam _Team_2;

	public void Start () {
		_Team_1 = new mTeam (0, GameController.instance._Team_Data);
		_Team_2 = new mTeam (1, GameController.instance.enemy_Team_Data);
		MatchStateManager.instance.SetState (MatchStateManager.Match_State.Init);
	}

	public bool EarnsCoins () {
		return false;
	}

	public mTeam GetLocalTeam () {
		return _Team_1;
	}

	public mTeam GetVisitorTeam () {
		return _Team_2;
	}

	public void UpdateMatchInterface () {
		if (_Team_1 != null) {
			_Team_1.UpdateAI ();
		}
		if (_Team_2 != null) {
			_Team_2.UpdateAI ();
		}
	}

	public void InitScene () {
		// Both teams get the same defence and offence formations but start in their own fast-break
		// layouts; players and triangles are built only after the formations are set.
		_Team_1.GetAI ().SetDefenseFormation (new mFormation (mFormationManager.instance.GetFormation ("Defense_1"), _Team_1));
		_Team_1.GetAI ().SetOffensiveFormation (new mFormation (mFormationManager.instance.GetFormation ("Offense_1"), _Team_1));
		_Team_1.GetAI ().SetCurrentFormation (new mFormation (mFormationManager.instance.GetFormation ("Fast_Break_Mini_Player"), _Team_1), false);
		_Team_1.BuildPlayers (false);
		_Team_1.GetAI ().BuildTriangles ();

		_Team_2.GetAI ().SetDefenseFormation (new mFormation (mFormationManager.instance.GetFormation ("Defense_1"), _Team_2));
		_Team_2.GetAI ().SetOffensiveFormation (new mFormation (mFormationManager.instance.GetFormation ("Offense_1"), _Team_2));
		_Team_2.GetAI ().SetCurrentFormation (new mFormation (mFormationManager.instance.GetFormation ("Fast_Break_Mini_AI"), _Team_2), false);
		_Team_2.BuildPlayers (false);
		_Team_2.GetAI ().BuildTriangles ();

		_Team_1.SetDefaultAITargets (_Team_2);
		_Team_2.SetDefaultAITargets (_Team_1);
		// Only the local team gets a default input player, and the ball spawns at Ball_Start held
		// by its Midfielder_1.
		_Team_1.SetDefaultInputPlayer ();

		MatchController.instance.GenerateBall (MatchController.instance.Ball_Start);
		mBall.instance.ForceBallChange (_Team_1.Midfielder_1.GetObject ());
		MatchInputManager.instance.ChangeInputState (new mMatchInputGeneral ());
		MatchCamera.instance.SetCameraInterface (new mMatchCamera ());
		MatchStateManager.instance.SetState (MatchStateManager.Match_State.Playing);
	}

	public void ScoreGoal (int team_ID) {
		MatchStateManager.instance.ScoredGoal (team_ID);
	}

	public void EndMatch () {
	}

	public bool isOnlineGame () {
		return false;
	}

	public void ClearVisitorTeam () {
		// Clearing nulls the player list and the field, after which GetVisitorTeam returns null
		// and UpdateMatchInterface skips that team.
		_Team_2.player_List = null;
		_Team_2 = null;
	}

	public void ClearLocalTeam () {
		_Team_1.player_List = null;
		_Team_1 = null;
	}
}
