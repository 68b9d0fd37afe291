/*
 * Runs a defense mini game in which the visitor Midfielder_1 shoots at the local net on a timer
 * while the user controls the local Attacker_1. Each frame, UpdateMatchInterface keeps input on
 * Attacker_1, shoots 1.5 seconds after the visitor gets the ball, and gives the ball back to that
 * midfielder 3 seconds after each shot. hasBallBeenShot, _Ball_Aquire_Time and _Ball_Shot_Time
 * carry this cycle between frames. InitScene must run after Start and leaves the match already in
 * the Playing state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mMiniGameDefense : mMatchInterface
{
      private static float SCORE_DELAY = 1.0f;
      private bool score_Flag;
      private bool caught_Flag;
      private float score_Timer;
      private float caught_Timer;
      private mTeam _Team_1;
      private mTeam _Team_2;
      private float _Ball_Aquire_Time;
      private float _Ball_Shot_Time;
      private bool hasBallBeenShot;

      /************************
      * Unity Based Functions
      ***********************/

      public mMiniGameDefense()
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
        // Input is forced back to Attacker_1 on every frame it differs, so switching to another
        // player never lasts.
        if (_Team_1 != null && _Team_1.Attacker_1 != null && MatchController.instance.GetInputPlayer() != _Team_1.Attacker_1.GetObject())
        {
          MatchController.instance.SetInputPlayer(_Team_1.Attacker_1.GetObject());
        }
        // None of the ball handling below runs until the ball exists.
        if (mBall.instance == null)
        {
          return;
        }
        //Handle Ball Shot Protocol
        if (hasBallBeenShot && Time.time - _Ball_Shot_Time > 3.0f)
        {//hold the ball after three seconds for AI
            // Resetting _Ball_Aquire_Time here starts the 1.5 second wait before the next shot.
            _Ball_Aquire_Time = Time.time;
            hasBallBeenShot = false;
            mBall.instance.ForceBallChange(_Team_2.Midfielder_1.GetObject());
        }
        //Handle The Shot On Goal
        if (!hasBallBeenShot && mBall.instance.owner != null && mBall.instance.owner == _Team_2.Midfielder_1.GetObject() &&
        Time.time - _Ball_Aquire_Time > 1.5f)
        {
          // _Ball_Aquire_Time starts at 0 and InitScene does not set it, so the first shot fires
          // once Time.time passes 1.5.
          mNet net = MatchController.instance.Local_Net;
          // xRand picks the column and yRand the row of a three-by-three grid on the local net:
          // 0-32 means left or bottom, 33-65 center, and 66-99 right or top. For example, xRand 50
          // with yRand 80 chooses Top_Center.
          int xRand = Random.Range(0, 100);
          int yRand = Random.Range(0, 100);
          Vector3 target;
          mShootingData.SHOT_POSITION shootingType;
          if (xRand < 33)
          { //Left
            if (yRand < 33)
            {
              target = net.Bottom_Left.position;
              shootingType = mShootingData.SHOT_POSITION.Buttom_Left;
            }
            else if (yRand < 66) 
            {
              target = net.Left.position;
              shootingType = mShootingData.SHOT_POSITION.Left;
            }
            else 
            {
              target = net.Top_Left.position;
              shootingType = mShootingData.SHOT_POSITION.Top_Left;
            }
          }
          else if (xRand < 66)
          { //Center
            if (yRand < 33)
            {
              target = net.Bottom_Center.position;
              shootingType = mShootingData.SHOT_POSITION.Bottom_Center;
            } 
            else if (yRand < 66)
            {
              target = net.Center.position;
              shootingType = mShootingData.SHOT_POSITION.Center;
            }
            else 
            {
              target = net.Top_Center.position;
              shootingType = mShootingData.SHOT_POSITION.Top_Center;
            }    
          }
          else 
          { //Right
            if (yRand < 33)
            {
              target = net.Bottom_Right.position;
              shootingType = mShootingData.SHOT_POSITION.Buttom_Right;
            } 
            else if (yRand < 66)
            {
              target = net.Right.position;
              shootingType = mShootingData.SHOT_POSITION.Right;
            }
            else 
            {
              target = net.Top_Right.position;
              shootingType = mShootingData.SHOT_POSITION.Top_Right;
            }        
          }
          float DEFAULT_SHOT_VALUE = 1.0f;
          // The shot meter is set full and the expected position and target are stored on the
          // owner's event manager, all before SetShot is called.
          mBallStateManager.instance._Shot_Meter_Fill = DEFAULT_SHOT_VALUE;
          mBall.instance.owner.event_Manager._Expected_Shot_Position = shootingType;
          mBall.instance.owner.event_Manager._Expected_Shot_Target = target;
          mBall.instance.owner.stateManager.SetShot();
          // This blocks further shots until the 3 second return above clears it.
          hasBallBeenShot = true;
          _Ball_Shot_Time = Time.time;
        }
      }      

      public bool EarnsCoins()
      {
        return false;
      }

      public void InitScene()
      {
        _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Goalie_And_Point"), _Team_1));
        _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Goalie_And_Point"), _Team_1));
        _Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Goalie_And_Point"), _Team_1), false);  
        _Team_1.BuildPlayers(false);
        _Team_1.GetAI().BuildTriangles();

        _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Shooting_Mini"), _Team_2));
        _Team_2.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Shooting_Mini"), _Team_2));
        _Team_2.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Shooting_Mini"), _Team_2), false);          
        _Team_2.BuildPlayers(false);
        _Team_2.GetAI().BuildTriangles();

        _Team_1.SetDefaultAITargets(_Team_2);
        _Team_2.SetDefaultAITargets(_Team_1);
        // The ball is spawned here and given to the visitor Midfielder_1 only after the camera and
        // input player are set. The shot clock is then disabled and the state goes straight to
        // Playing with no pre-game.
        MatchController.instance.GenerateBall(MatchController.instance.Ball_Visitor_Forward);
        MatchInputManager.instance.ChangeInputState(new mMatchInputGeneral());
        mMatchCamera cam = new mMatchCamera();
        MatchCamera.instance.SetCameraInterface(cam);
        cam.EnterMidfield();
        MatchController.instance.SetInputPlayer(_Team_1.Attacker_1.GetObject());
        mBall.instance.ForceBallChange(_Team_2.Midfielder_1.GetObject());
        mMatchUI.instance.DisableShotClock();
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Playing); 
      }

      public void ScoreGoal(int team_ID)
      {
        score_Flag = true;
        score_Timer = Time.time;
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
      /// <summary>
      /// ClearLocalTeam nulls _Team_1, and the input check in UpdateMatchInterface tests that field
      /// for null before using it.
      /// </summary>
      public void ClearLocalTeam()
      {
        _Team_1.player_List = null;
        _Team_1 = null;
      }
}
