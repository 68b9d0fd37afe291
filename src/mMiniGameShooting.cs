/*
 * Match interface for a shooting drill: the local team's Shooting_Mini formation faces a visitor
 * team that has only a goalie, and the ball keeps being handed back to the local Midfielder_1.
 * Start creates both teams, sets Init and stops the match clock. InitScene spawns the ball, sets
 * even 50/50 stats and shows the shooting mini-game panel. Each frame the visitor goalie's AI
 * runs, a held catch is passed back after 1.5 seconds, and a goal or out-of-bounds ball returns
 * the ball to the shooter.
 */
using UnityEngine;

public class mMiniGameShooting : mMatchInterface {
	/// <summary>
	/// Seconds between a goal and the ball's return to the shooter.
	/// </summary>
	private static float SCORE_DELAY = 1f;

	private bool score_Flag;
	private bool caught_Flag;
	private float score_Timer;
	private float caught_Timer;
	private mTeam _Team_1;
	private mTeam _Team_2;

	public void Start () {
		_Team_1 = new mTeam (0, GameController.instance._Team_Data);
		_Team_2 = new mTeam (1, GameController.instance.enemy_Team_Data);
		MatchStateManager.instance.SetState (MatchStateManager.Match_State.Init);
		GameController.instance.isMatchClockActive = false;
	}

	public void UpdateMatchInterface () {
		if (mBall.instance != null) {
			if (mBall.instance.owner != null) {
				if (mBall.instance.owner.GetPlayer ().GetFormationPosition () == mFormationManager.Position_Names.Goalie) {
					// caught_Flag lets the catch time be stamped once per possession; it is
					// cleared again when the local Midfielder_1 gets the ball back.
					if (!caught_Flag && mBall.instance.owner == _Team_2.Goalie.GetObject ()) {
						caught_Timer = Time.time;
						caught_Flag = true;
					}

					// Example: a catch at 10.0 s leads to a pass on the first frame at or after
					// 11.5 s, and the call is skipped while the goalie is already PASSING so it is
					// not issued twice.
					if (Time.time - caught_Timer >= 1.5f && _Team_2.Goalie.GetObject ().stateManager.getState () != mPlayerStateManager.mPlayerState.PASSING) {
						_Team_2.Goalie.GetObject ().event_Manager.PassBall (_Team_1.Midfielder_1.GetObject ());
					}
				} else if (caught_Flag && mBall.instance.owner == _Team_1.Midfielder_1.GetObject ()) {
					caught_Flag = false;
				}
			} else if (!score_Flag && mBallStateManager.instance.GetState () == mBallStateManager.Ball_State.Scored) {
				score_Flag = true;
				score_Timer = Time.time;
			}

			// Out of bounds is handled at once: the shooter gets the ball and play resumes.
			if (MatchStateManager.instance.GetState () == MatchStateManager.Match_State.Ball_Out_Of_Bounds) {
				mBall.instance.ForceBallChange (_Team_1.Midfielder_1.GetObject ());
				MatchStateManager.instance.SetState (MatchStateManager.Match_State.Playing);
			}
		}

		if (_Team_2 != null && _Team_2.Goalie.GetObject () != null) {
			_Team_2.GetAI ()._Goalie_AI.RunAI ();
		}

		if (score_Flag) {
			HandleScoreFlag ();
		}
	}

	public bool EarnsCoins () {
		return false;
	}

	public void InitScene () {
		_Team_1.GetAI ().SetDefenseFormation (new mFormation (mFormationManager.instance.GetFormation ("Shooting_Mini"), _Team_1));
		_Team_1.GetAI ().SetOffensiveFormation (new mFormation (mFormationManager.instance.GetFormation ("Shooting_Mini"), _Team_1));
		_Team_1.GetAI ().SetCurrentFormation (new mFormation (mFormationManager.instance.GetFormation ("Shooting_Mini"), _Team_1), false);
		_Team_1.BuildPlayers (false);
		_Team_1.GetAI ().BuildTriangles ();

		_Team_2.GetAI ().SetDefenseFormation (new mFormation (mFormationManager.instance.GetFormation ("Just_Goalie"), _Team_2));
		_Team_2.GetAI ().SetOffensiveFormation (new mFormation (mFormationManager.instance.GetFormation ("Just_Goalie"), _Team_2));
		_Team_2.GetAI ().SetCurrentFormation (new mFormation (mFormationManager.instance.GetFormation ("Just_Goalie"), _Team_2), false);
		_Team_2.BuildPlayers (false);
		_Team_2.GetAI ().BuildTriangles ();

		_Team_1.SetDefaultAITargets (_Team_2);
		_Team_2.SetDefaultAITargets (_Team_1);

		MatchController.instance.GenerateBall (MatchController.instance.Ball_Visitor_Forward);
		mBall.instance.ForceBallChange (_Team_1.Midfielder_1.GetObject ());
		MatchInputManager.instance.ChangeInputState (new mMatchInputGeneral ());

		mMatchCamera matchCamera = new mMatchCamera ();
		MatchCamera.instance.SetCameraInterface (matchCamera);
		matchCamera.EnterMidfield ();

		mMatchUI.instance.DisableShotClock ();
		MatchStateManager.instance.SetState (MatchStateManager.Match_State.Playing);

		_Team_1.Midfielder_1._Data.SHOOTING = 50;
		_Team_2.Goalie._Data.REACTION = 50;
		MatchController.instance._Shooting_Mini_UI.SetActive (true);
	}

	public void ScoreGoal (int team_ID) {
		if (!score_Flag) {
			score_Flag = true;
			score_Timer = Time.time;
		}
	}

	private void HandleScoreFlag () {
		// The test is strictly greater than SCORE_DELAY, so a goal at 20.0 s returns the ball on
		// the first frame after 21.0 s.
		if (Time.time - score_Timer > SCORE_DELAY) {
			score_Flag = false;
			mBall.instance.ForceBallChange (_Team_1.Midfielder_1.GetObject ());
		}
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
		_Team_2.player_List = null;
		_Team_2 = null;
	}

	public void ClearLocalTeam () {
		_Team_1.player_List = null;
		_Team_1 = null;
	}
}
