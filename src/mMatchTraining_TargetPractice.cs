/*
 * Runs a target shooting drill. A target is placed at one of nine points on the visitor net, and a
 * goal within one unit of it destroys the target. UpdateMatchInterface spawns a target whenever
 * none exists and none is pending. After any goal it waits SCORE_DELAY seconds, gives the ball
 * back to the local Midfielder_1 and, if the target was hit, spawns the next one. score_Flag and
 * score_Timer carry that wait from ScoreGoal into later frames, and target_Hit stops the update
 * loop from respawning early.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mMatchTraining_TargetPractice : mMatchInterface
{
      private static float SCORE_DELAY = 1.0f;
      private bool score_Flag;
      private bool target_Hit;
      private float score_Timer;
      private GameObject Target_Obj;
      private mTeam _Team_1;
      private mTeam _Team_2;

      /************************
      * Unity Based Functions
      ***********************/

      public mMatchTraining_TargetPractice()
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
            if (score_Flag)
            {
              HandleScoreFlag();
            }  
            // Once HitTarget destroys the object, Unity's null check on Target_Obj reports null.
            // target_Hit stays set, though, so the new target waits for HandleScoreFlag.
            if (Target_Obj == null && !target_Hit)
            {
              GenerateTarget();
            }
      }

      public bool EarnsCoins()
      {
        return false;
      }

      public void InitScene()
      {
        _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Target_Practice"), _Team_1));
        _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Target_Practice"), _Team_1));
        _Team_1.BuildPlayers(false);

        _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Empty"), _Team_2));
        _Team_2.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Empty"), _Team_2));
        _Team_2.BuildPlayers(false);

        _Team_1.SetDefaultAITargets(_Team_2);
        _Team_2.SetDefaultAITargets(_Team_1);
        _Team_1.SetDefaultAITargets(_Team_2);
        _Team_2.SetDefaultAITargets(_Team_1); 

        MatchController.instance.GenerateBall(MatchController.instance.Ball_Visitor_Forward);
        mBall.instance.ForceBallChange(_Team_1.Midfielder_1.GetObject());
        // This drill turns on the half-court collider and uses the target practice camera instead
        // of the match camera.
        mColliderData.instance.Half_Court.gameObject.SetActive(true);
        MatchInputManager.instance.ChangeInputState(new mMatchInputTargetPractice());
        MatchCamera.instance.SetCameraInterface(new mTargetPracticeCamera());
        MatchCamera.instance.ForceCamera();
      }

      public void ScoreGoal(int team_ID)
      {
        score_Flag = true;
        score_Timer = Time.time;
        // Distance from the ball to the target decides a hit: under 1.0 unit counts. A goal
        // further away is not a hit, but the ball is still returned after the delay.
        if (Vector3.Distance(mBall.instance.transform.position, Target_Obj.transform.position) < 1.0f)
        {
          HitTarget();    
        }
        else 
        {
          
        }
      }

      private void HandleScoreFlag()
      {
        // With SCORE_DELAY at 1.0, a goal scored at time 10.0 returns the ball on the first frame
        // at or after 11.0.
        if (Time.time - score_Timer >= SCORE_DELAY)
        {
          mBall.instance.ForceBallChange(_Team_1.Midfielder_1.GetObject());
          score_Flag = false;
          if (target_Hit)
          {
            GenerateTarget();
          }
        }
      }

      private void GenerateTarget()
      {
          target_Hit = false;
          Target_Obj = Object.Instantiate(Resources.Load("Target")) as GameObject;
          // Integer Random.Range excludes its upper bound, so rand is 0 to 8, one case for each
          // point of the three-by-three grid on the visitor net.
          int rand = Random.Range(0, 9);
          Vector3 pos = Vector3.zero;
          switch(rand) {
            case 0:
              pos = MatchController.instance.Visitor_Net.GetBottomLeft();
              break;
            case 1:
              pos = MatchController.instance.Visitor_Net.GetBottomCenter();
              break;
            case 2:
              pos = MatchController.instance.Visitor_Net.GetBottomRight();
              break;
            case 3:
              pos = MatchController.instance.Visitor_Net.GetLeft();
              break;
            case 4:
              pos = MatchController.instance.Visitor_Net.GetCenter();
              break;
            case 5:
              pos = MatchController.instance.Visitor_Net.GetRight();
              break;
            case 6:
              pos = MatchController.instance.Visitor_Net.GetTopLeft();
              break;
            case 7:
              pos = MatchController.instance.Visitor_Net.GetTopCenter();
              break;
            case 8:
              pos = MatchController.instance.Visitor_Net.GetTopRight();
              break;
          }
          Target_Obj.transform.position = pos;
      }

      private void HitTarget()
      {
        Object.Destroy(Target_Obj);
        target_Hit = true;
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
