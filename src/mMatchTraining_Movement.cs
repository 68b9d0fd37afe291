/*
 * Sets up a movement practice scene. The local team uses the Movement_Practice formation against
 * an empty visitor, the ball starts with the local Midfielder_1, and the running module objects
 * are switched on. Start must come before InitScene, which uses both teams; the per-frame update
 * and match end do nothing here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mMatchTraining_Movement : mMatchInterface
{
  private mTeam _Team_1;
  private mTeam _Team_2;
  /// <summary>
  /// ScoreGoal adds to this count whichever team_ID scored, and the total is only written to the
  /// debug log.
  /// </summary>
  private int goals;
      /************************
      * Unity Based Functions
      ***********************/

      public mMatchTraining_Movement()
      {
      }

      public void Start()
      {
        _Team_1 = new mTeam(TEAM_ID._Local, GameController.instance._Team_Data);
        _Team_2 = new mTeam(TEAM_ID._Visitor, GameController.instance.enemy_Team_Data);
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Init);
      }

      public bool EarnsCoins()
      {
        return false;
      }

      public void UpdateMatchInterface()
      {

      }

      public void InitScene()
      {
        _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Movement_Practice"), _Team_1));
        _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Movement_Practice"), _Team_1));
        _Team_1.BuildPlayers(false);

        _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Empty"), _Team_2));
        _Team_2.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Empty"), _Team_2));
        _Team_2.BuildPlayers(false);

        _Team_1.SetDefaultAITargets(_Team_2);
        _Team_2.SetDefaultAITargets(_Team_1);   

        // The ball is spawned at the visitor-forward point and handed straight to the local
        // Midfielder_1. The input state used here is the shooting training one.
        MatchController.instance.GenerateBall(MatchController.instance.Ball_Visitor_Forward);
        mBall.instance.ForceBallChange(_Team_1.Midfielder_1.GetObject());
        MatchInputManager.instance.ChangeInputState(new mMatchInputTrainingShooting());
        MatchCamera.instance.SetCameraInterface(new mMatchCamera());
        MatchCamera.instance.ForceCamera();
        MatchController.instance.Running_Module_Objects.SetActive(true);
      }

      public void ScoreGoal(int team_ID)
      {
        goals++;
        Debug.Log(goals);
      }

      private void HandleScoreFlag()
      {

      }

      public mTeam GetLocalTeam()
      {
          return _Team_1;
      }

      public mTeam GetVisitorTeam()
      {
          return _Team_2;
      }

      public void EndMatch()
      {
      }

      public bool isOnlineGame()
      {
        return false;
      }

      /// <summary>
      /// Both Clear methods null the player list and then the team, after which GetVisitorTeam and
      /// GetLocalTeam return null.
      /// </summary>
      public void ClearVisitorTeam()
      {
        _Team_2.player_List = null;
        _Team_2 = null;
      }

      public void ClearLocalTeam()
      {
        _Team_1.player_List = null;
        _Team_1 = null;
      }
}
