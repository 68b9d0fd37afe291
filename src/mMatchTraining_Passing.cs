/*
 * Sets up a passing practice scene. The local team uses the Pass_Training formation against an
 * empty visitor, the ball spawns at the normal start point and goes to the local Midfielder_1, and
 * passing training input is active. Start creates both teams and must run before InitScene; goals,
 * per-frame updates and match end have no effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mMatchTraining_Passing : mMatchInterface
{
  private mTeam _Team_1;
  private mTeam _Team_2;

      /************************
      * Unity Based Functions
      ***********************/

      public mMatchTraining_Passing()
      {
      }

      public void Start()
      {
        _Team_1 = new mTeam(TEAM_ID._Local, GameController.instance._Team_Data);
        _Team_2 = new mTeam(TEAM_ID._Visitor, GameController.instance.enemy_Team_Data);
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Init);
      }

      public void UpdateMatchInterface()
      {

      }

      public bool EarnsCoins()
      {
        return false;
      }

      public void InitScene()
      {
        _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Pass_Training"), _Team_1));
        _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Pass_Training"), _Team_1));
        _Team_1.BuildPlayers(false);

        _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Empty"), _Team_2));
        _Team_2.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Empty"), _Team_2));
        _Team_2.BuildPlayers(false);

        // AI targets are set after both rosters are built, because each team is pointed at the
        // other.
        _Team_1.SetDefaultAITargets(_Team_2);
        _Team_2.SetDefaultAITargets(_Team_1);        

        MatchController.instance.GenerateBall(MatchController.instance.Ball_Start);
        mBall.instance.ForceBallChange(_Team_1.Midfielder_1.GetObject());
        MatchInputManager.instance.ChangeInputState(new mMatchInputTrainingPassing());
        MatchCamera.instance.SetCameraInterface(new mMatchCamera());
        MatchCamera.instance.ForceCamera();
      }

      public void ScoreGoal(int team_ID)
      {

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
      /// Clearing here only empties the player list and keeps the team object, so GetVisitorTeam
      /// and GetLocalTeam go on returning the teams.
      /// </summary>
      public void ClearVisitorTeam()
      {
        _Team_2.player_List.Clear();
      }

      public void ClearLocalTeam()
      {
        _Team_1.player_List.Clear();
      }
}
