/*
 * Runs a full standard match against the AI and, when it ends, writes the result into tournament
 * or season records. Start must run first to create both teams and set the match state; InitScene
 * then builds formations, players, ball, input and camera, and leaves the match in pre-game.
 * UpdateMatchInterface drives both teams' AI each frame. ScoreGoal passes goals to the match state
 * manager, and EndMatch compares the two scores to choose between tournament progression and
 * season bookkeeping. The season path also moves ratings, simulates the other league games and
 * saves all team data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mMatchStandard : mMatchInterface
{
  /// <summary>
  /// _Team_1 is the local player side and _Team_2 the visitor. Both are created in Start and set to
  /// null by the Clear methods, so any code that reads them after clearing must check for null.
  /// </summary>
  public mTeam _Team_1;
  public mTeam _Team_2;

      /************************
      * Unity Based Functions
      ***********************/

      public mMatchStandard()
      {
      }

      public void Start()
      {
        // The local side takes GameController's _Team_Data and the visitor takes enemy_Team_Data.
        // InitScene dereferences both teams, so this must run before it.
        _Team_1 = new mTeam(TEAM_ID._Local, GameController.instance._Team_Data);
        _Team_2 = new mTeam(TEAM_ID._Visitor, GameController.instance.enemy_Team_Data);
        MatchStateManager.instance.SetState(MatchStateManager.Match_State.Init);
        GameController.instance.isMatchClockActive = true;

        // A standard match lasts four quarters; the Backspace shortcut in UpdateMatchInterface
        // jumps straight to the fourth.
        mMatchUI.instance._MAX_QUARTERS = 4;
        mMatchUI.instance.recievesCoinsForCompletion = true;
      }

      public bool EarnsCoins()
      {
        return false;
      }

      public mTeam GetLocalTeam()
      {
          return _Team_1;
      }

      public mTeam GetVisitorTeam()
      {
          return _Team_2;
      }

      public void UpdateMatchInterface()
      {
          // Backspace credits one goal to the local team through Attacker_1, then sets the fourth
          // quarter with zero match time. This skips to the end of the game with the local side
          // one goal further ahead.
          if (Input.GetKeyDown(KeyCode.Backspace))
          {
              GetLocalTeam()._Team_Stats.AddScores(_Team_1.Attacker_1.GetObject(), null);
              mMatchUI.instance.QUARTER = 4;
              mMatchUI.instance.MakeMatchTime(0);
          }
          // Each team is checked for null because ClearLocalTeam and ClearVisitorTeam set these
          // fields to null.
          if (_Team_1 != null)
          {
              _Team_1.UpdateAI();
          }
          if (_Team_2 != null)
          {
              _Team_2.UpdateAI();
          }

          // During the face-off struggle, Space does the same as the right joystick press in the
          // face-off UI.
          if (MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Face_Off_Struggle
          && Input.GetKeyDown(KeyCode.Space))
          {
            mFaceOffUI.instance.ClickRJoystick();
          }
          GameController.instance.EnableSideCount();
      }

      public void InitScene()
      {
          // Only the local team is marked as the player's team. The visitor's offensive formation
          // is chosen at random below, and ScoreGoal picks a new one after every goal.
          _Team_1.isPlayerTeam = true;
          _Team_1.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_1));
          _Team_1.GetAI().SetOffensiveFormation(new mFormation(mFormationManager.instance.GetFormation("Offense_1"), _Team_1));
          _Team_1.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_1), false);    
          _Team_2.GetAI().SetDefenseFormation(new mFormation(mFormationManager.instance.GetFormation("Defense_1"), _Team_2));
          _Team_2.GetAI().SetToRandomFormation();
          _Team_2.GetAI().SetCurrentFormation(new mFormation(mFormationManager.instance.GetFormation("Face_Off_1"), _Team_2), false);

          MatchController.instance.InitScene();

          /* Build Teams */
          _Team_2.BuildPlayers(false);
          _Team_2.GetAI().BuildTriangles();
          // Players are built only after the formations are assigned and MatchController.InitScene
          // has run; the visitor roster is built before the local one.
          _Team_1.BuildPlayers(false);
          _Team_1.GetAI().BuildTriangles();         

          // Default AI targets are set only once both rosters exist, because each team is pointed
          // at the other.
          _Team_1.SetDefaultAITargets(_Team_2);
          _Team_2.SetDefaultAITargets(_Team_1);
          _Team_1.SetDefaultInputPlayer();
          _Team_1.GetAI().do_Goalie_Calls = true;
          _Team_2.GetAI().do_Goalie_Calls = true;

          /* Create Ball */
          MatchController.instance.GenerateBall(MatchController.instance.Ball_Start);
          MatchInputManager.instance.ChangeInputState(new mMatchInputGeneral());
          MatchCamera.instance.SetCameraInterface(new mMatchCamera());     
          // Every built player is deactivated before the state moves to pre-game, so no player
          // object is active when that state begins.
          for (int i = 0; i < _Team_1.player_List.Count; i++) {
            _Team_1.player_List[i].GetObject().gameObject.SetActive(false); 
          }
          for (int i = 0; i < _Team_2.player_List.Count; i++) {
            _Team_2.player_List[i].GetObject().gameObject.SetActive(false); 
          }    
          mMatchUI.instance.UseShotClock = true;
          MatchStateManager.instance.SetPreGame();
      }

      public void ScoreGoal(int team_ID)
      {
          // The state manager records the goal first and then runs its post-goal protocol. Only
          // after that does the visitor switch to a fresh random formation.
          MatchStateManager.instance.ScoredGoal(team_ID);
          MatchStateManager.instance.MatchScoredProtocal(team_ID);
          _Team_2.GetAI().SetToRandomFormation();

      }

      public void EndMatch()
      {
          // Both modes set the post-game buttons the same way: both scrub groups are hidden and
          // the standard group is shown.
          mMatchUI.instance._BTN_GROUND_Scrub_Unlocked.SetActive(false);  
          mMatchUI.instance._BTN_GROUND_Scrub_Locked.SetActive(false);
          mMatchUI.instance._BTN_GROUP_Standard.SetActive(true);        
          // The tournament branch keys off the stored game number. A win or a loss both advance it
          // by one; reaching 2, 3 or 4 builds that round's opponents, and reaching 5 builds the
          // winner.
          if (mDataManager.instance.isTournementActive())
          {
            //Tournement Mode
            int tournement_Games = mDataManager.instance.GetTournementGameNumber();
            //If The Player Won
            if (GetLocalTeam()._Team_Stats.GetScores() > GetVisitorTeam()._Team_Stats.GetScores())
            {
              GameController.instance._Last_Game_Winner = GameController.instance._Team_Data;
              //lose is set to false, meaning they can continue in the tournement
              mDataManager.instance.SetPlayerLose(false);
              // For example, a win in game 2 stores 3 and builds round three. Winning game 4
              // raises the counter to 5, which triggers MakeWinner and first place.
              tournement_Games++;
              //For Round Two, Make The enemy Teams For the 2nd Round
              if (tournement_Games == 2)
              {
                mUILeagueManager.instance.MakeRoundTwo();
              }
              //For Round Three, Make The enemy Teams For the 3rd Round
              if (tournement_Games == 3)
              {
                mUILeagueManager.instance.MakeRoundThree();
              }
              //For Round Four, Make The enemy Teams For the 4th Round
              if (tournement_Games == 4)
              {
                mUILeagueManager.instance.MakeRoundFour();
              }
              //For Round Five, Make The enemy Teams For the 5th Round Which is the Winner
              if (tournement_Games == 5)
              {
                mUILeagueManager.instance.MakeWinner();
                //Set The Players Placement in the Tournement to 1st
                mDataManager.instance.SetTournementPlacement(mDataManager.instance.GetTournementNumber(), 1);
              }
              // The game number is stored only in the win and loss branches; a tie leaves it
              // unchanged.
              mDataManager.instance.SetTournementGameNumber(tournement_Games);
            }
            //If the Ai Won
            else if (GetLocalTeam()._Team_Stats.GetScores() < GetVisitorTeam()._Team_Stats.GetScores())
            {
              GameController.instance._Last_Game_Winner = GameController.instance.enemy_Team_Data;
              //lose is set to true, meaning they can't continue in the tournement, the player must wait till next season
              mDataManager.instance.SetPlayerLose(true);
              // Placement is taken from the game number before it is incremented. Losing the final
              // (game 4) gives 6 - 4 = 2, the semi-final 3, and losing in game 1 gives 5.
              mDataManager.instance.SetTournementPlacement(mDataManager.instance.GetTournementNumber(), 6 - tournement_Games);
              // The counter also advances after a loss, so the round builders still run for the
              // next number even though SetPlayerLose(true) has already been stored.
              tournement_Games++;
              //For Round Two, Make The enemy Teams For the 2nd Round
              if (tournement_Games == 2)
              {
                mUILeagueManager.instance.MakeRoundTwo();
              }
              //For Round Three, Make The enemy Teams For the 3rd Round
              if (tournement_Games == 3)
              {
                mUILeagueManager.instance.MakeRoundThree();
              }
              //For Round Four, Make The enemy Teams For the 4th Round
              if (tournement_Games == 4)
              {
                mUILeagueManager.instance.MakeRoundFour();
              }
              //For Round Five, Make The enemy Teams For the 5th Round Which is the Winner
              if (tournement_Games == 5)
              {
                mUILeagueManager.instance.MakeWinner();
              }
              mDataManager.instance.SetTournementGameNumber(tournement_Games);
            }
            //Tie Game - Should not Happen
            else 
            {

            }
          }
          else
          {
            //Game Seasons Mode
            int seasonGame = mDataManager.instance.GetCurrentSeasonGame();
            int season = mDataManager.instance.GetCurrentSeason();
            // The streak is signed: positive counts consecutive wins and negative counts
            // consecutive losses. A win after a streak of -3 resets it to 1, and a loss after +2
            // sets it to -1. A tie leaves the streak as it is and only adds to the ties count.
            if (GetLocalTeam()._Team_Stats.GetScores() > GetVisitorTeam()._Team_Stats.GetScores())
            {
              mDataManager.instance.SetWinsCurrentSeason(mDataManager.instance.GetWinsCurrentSeason() + 1);
              if (mDataManager.instance.GetStreakCurrentSeason() > 0) 
              {
                mDataManager.instance.SetStreakCurrentSeason(mDataManager.instance.GetStreakCurrentSeason() + 1);
              } else 
              {
                mDataManager.instance.SetStreakCurrentSeason(1);
              }
            }
            else if (GetLocalTeam()._Team_Stats.GetScores() < GetVisitorTeam()._Team_Stats.GetScores())
            {
              mDataManager.instance.SetLosesCurrentSeason(mDataManager.instance.GetLosesCurrentSeason() + 1);
              if (mDataManager.instance.GetStreakCurrentSeason() < 0) 
              {
                mDataManager.instance.SetStreakCurrentSeason(mDataManager.instance.GetStreakCurrentSeason() - 1);
              } else 
              {
                mDataManager.instance.SetStreakCurrentSeason(-1);
              }
            }
            else 
            {
              mDataManager.instance.SetTiesCurrentSeason(mDataManager.instance.GetTiesCurrentSeason() + 1);
            }
            
            //Update Rating
            UpdateRating();
            
            //UpdateAI Statistics
            UpdateSeasonInformation();
            // Ranks are recomputed after both the player's rating change and the simulated AI
            // games have altered ratings.
            mDataManager.instance.UpdateAllTeamRanks();
            
            //Update Data For Person
            mDataManager.instance.SetFaceOffWinsCurrentSeason(mDataManager.instance.GetFaceOffWinsCurrentSeasons() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Won);
            // These lines add this match's local team stats, read through GameController's active
            // interface, onto the running season totals.
            mDataManager.instance.SetFaceOffLosesCurrentSeason(mDataManager.instance.GetFaceOffLosesCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats._Face_Offs_Lost);
            mDataManager.instance.SetShotsCurrentSeason(mDataManager.instance.GetShotsCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetShots());
            mDataManager.instance.SetGoalsCurrentSeason(mDataManager.instance.GetGoalsCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetScores());
            mDataManager.instance.SetShotsOnGoalCurrentSeason(mDataManager.instance.GetShotsOnGOalCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetShotsOnGoal());
            mDataManager.instance.SetGoalSavesCurrentSeason(mDataManager.instance.GetGoalSavesCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetSaves());
            mDataManager.instance.SetTurnoversCurrentSeason(mDataManager.instance.GetTurnoversCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetTurnovers());
            mDataManager.instance.SetGroundballsCurrentSeason(mDataManager.instance.GetGroundballsCurrentSeason() + GameController.instance.active_Interface.GetLocalTeam()._Team_Stats.GetGroundBalls());
            // This builds a line such as "5 - 3 (W)", with the local score first, and stores it
            // under this season game number.
            string team_Score = GetLocalTeam()._Team_Stats.GetScores().ToString() + " - " + GetVisitorTeam()._Team_Stats.GetScores().ToString();
            if (GetLocalTeam()._Team_Stats.GetScores() > GetVisitorTeam()._Team_Stats.GetScores()) 
            {
              team_Score += " (W)";
            }
            else if (GetLocalTeam()._Team_Stats.GetScores() < GetVisitorTeam()._Team_Stats.GetScores())
            {
              team_Score += " (L)";
            }
            else 
            {
              team_Score += " (T)";
            }            
            mDataManager.instance.SetGameScoreCurrentSeason(team_Score, seasonGame);
            GetLocalTeam()._Team_Stats.SaveData();
              
            //Update The MatchName For Rewatching
            mDataManager.instance.SetMatchNameBySeason(season, seasonGame, "vs " + GameController.instance.active_Interface.GetVisitorTeam().GetData()._Name);

            //Update Number of Games Played to Season
            if (mDataManager.instance.GetTotalGamesPlayedInASeason(season) + 1 <= 12)
            {
              // The games-played count never goes above 12; once it reaches 12, further increments
              // are skipped.
              mDataManager.instance.SetTotalGamesPlayedInASeason(season, mDataManager.instance.GetTotalGamesPlayedInASeason(season) + 1);
            }
                        
            //Go to The Next Game
            mDataManager.instance.SetCurrentSeasonGame(seasonGame + 1);
            //Check To See If The Season Was Completed By Going To The Next Game
            if (seasonGame + 1 > 12)
            {
              // seasonGame has already been advanced above. When it passes 12, meaning after the
              // twelfth game, the season ends and tournament mode is switched on.
              mDataManager.instance.EndCurrentSeason();
              mDataManager.instance.SetTournementActive(true);
            }
            // Saved last, so every change above is written out together, the AI teams' ratings too.
            foreach (mTeamData team in mDataManager.instance._Teams_Data) mDataManager.instance.SaveAITeamData(team);
            mDataManager.instance.SaveTeamData();
        }
      }

      /// <summary>
      /// Moves rating from the loser to the winner by a single amount from mConstants, with the
      /// winner's rating passed first. The winner gains exactly what the loser drops, so the sum of
      /// the two ratings is kept. On a gain the post-game arrow is shown upright and green; on a
      /// loss it is flipped by a y scale of -1 and turned red. A tie changes no rating and hides
      /// only the arrow.
      /// </summary>
      private void UpdateRating()
      {  
        int amount = 0;
        //if player is winner
        if (GetLocalTeam()._Team_Stats.GetScores() > GetVisitorTeam()._Team_Stats.GetScores())
        {
          amount = mConstants.GetRatingChangeBetweenTeams(GetLocalTeam().GetData()._Rating, GetVisitorTeam().GetData()._Rating);
          // The local gain is applied to GameController's _Team_Data, while the visitor's loss
          // goes to GetVisitorTeam().GetData().
          GameController.instance._Team_Data._Rating += amount;
          GetVisitorTeam().GetData()._Rating -= amount;
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.gameObject.SetActive(true);          
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Text.gameObject.SetActive(true);
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.gameObject.transform.localScale = new Vector3(1,1,1);
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.color = Color.green;
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Text.text = amount.ToString();
        }
        //if player is loser
        else if (GetLocalTeam()._Team_Stats.GetScores() < GetVisitorTeam()._Team_Stats.GetScores())
        {
          amount = mConstants.GetRatingChangeBetweenTeams(GetVisitorTeam().GetData()._Rating, GetLocalTeam().GetData()._Rating);
          GetVisitorTeam().GetData()._Rating += amount;
          GameController.instance._Team_Data._Rating -= amount;
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.gameObject.SetActive(true);          
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Text.gameObject.SetActive(true);
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.gameObject.transform.localScale = new Vector3(1,-1,1);
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.color = Color.red;
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Text.text = "-" + amount.ToString();
        }
        //Tie
        else 
        {
          mMatchUI.instance._Post_Game_Menu_Rating_Change_Arrow.gameObject.SetActive(false); 
        }
      }

      /// <summary>
      /// Simulates one game for each pair of league teams. _Teams_Data is copied into two new lists
      /// split at half its count, each list is shuffled, and neighbours are paired in order. With 8
      /// teams, halfWayPoint is 4, so indices 0-3 and 4-7 each form two pairs. Pairs use i and i+1,
      /// so each half must hold an even number of teams.
      /// </summary>
      private void UpdateSeasonInformation()
      {
        // Truncation puts any odd team into the second half: 9 / 2f is 4.5, which becomes 4, so
        // the second half gets 5 teams.
        int halfWayPoint = (int)(mDataManager.instance._Teams_Data.Count / 2f);
        List<mTeamData> list = mDataManager.instance._Teams_Data;
        List<mTeamData> teamsOne = new List<mTeamData>();
        List<mTeamData> teamsTwo = new List<mTeamData>();
        for (int i = 0; i < halfWayPoint; i++)
        {
          teamsOne.Add(list[i]);
        }
        for (int i = halfWayPoint; i < list.Count; i++)
        {
          teamsTwo.Add(list[i]);
        }
        //Shuffle the Two Lists
        teamsOne = Shuffle(teamsOne);
        teamsTwo = Shuffle(teamsTwo);
        //For Each List Play a "GameMode"
        for (int i = 0; i < teamsOne.Count; i+=2)
        {
          PlayTwoTeamsBehindScenes(teamsOne[i], teamsOne[i+1]);
        }
        for (int i = 0; i < teamsTwo.Count; i+=2)
        {
          PlayTwoTeamsBehindScenes(teamsTwo[i], teamsTwo[i+1]);
        }  
      }

      /// <summary>
      /// Shuffles the given list in place and returns that same list. At step i, NextDouble lies in
      /// [0,1), so multiplying by n-i and truncating gives 0 to n-i-1, and pos runs from i to n-1.
      /// With n = 4 and i = 1, pos is 1, 2 or 3. Whatever is swapped into slot i stays there.
      /// System.Random is written in full because UnityEngine.Random is also in scope.
      /// </summary>
      public List<mTeamData> Shuffle(List<mTeamData> list)  
      {  
          int n = list.Count;
          mTeamData value;
          System.Random rnd = new System.Random();  
          for (int i = 0; i < n; i++)  
          {  
              int pos = (i + (int)(rnd.NextDouble() * (n-i)));   
              value = list[pos];
              list[pos] = list[i];
              list[i] = value;
          }  
          return list;
      }  

      /// <summary>
      /// Decides one simulated game from ratings alone, then updates ratings and the per-season AI
      /// win and loss counts. After the swap below, t_1 is the higher-rated team and t_2 the
      /// underdog; on equal ratings the first argument stays t_1.
      /// </summary>
      private void PlayTwoTeamsBehindScenes(mTeamData _Team_1, mTeamData _Team_2)
      {
        int season = mDataManager.instance.GetCurrentSeason();
        mTeamData t_1 = _Team_1;
        mTeamData t_2 = _Team_2;
        //T_1 is the Winner by Default
        //If not, Flip the Teams
        if (t_1._Rating < t_2._Rating) 
        {
          t_1 = _Team_2;
          t_2 = _Team_1;
        }

        // The underdog's win chance in percent is (t_2 / t_1) / 2 - 0.05, times 100. Ratings of
        // 800 and 1000 give 0.4 - 0.05 = 0.35, so 35; equal ratings give about 45, the highest
        // possible. Integer Random.Range returns 0 to 99, so with 35 the underdog wins when the
        // roll is 0 to 34.
        float winChance = (float)t_2._Rating / (float)t_1._Rating;
        winChance /= 2;
        winChance -= 0.05f;
        winChance *= 100;
        int team_2_rand = Random.Range(0, 100);          
        int randChange = 0;
          if (team_2_rand < winChance)
          {
            //Team 2 Won
            randChange = mConstants.GetRatingChangeBetweenTeams(t_2._Rating, t_1._Rating);
            t_2._Rating += randChange;
            t_1._Rating -= randChange;
            mDataManager.instance.SetAITeamWinsForGameAndSeason(t_2._Name, season, mDataManager.instance.GetAITeamWinsForGameAndSeason(t_2._Name, season) + 1);
            mDataManager.instance.SetAITeamLosesForGameAndSeason(t_1._Name, season, mDataManager.instance.GetAITeamLosesForGameAndSeason(t_1._Name, season) + 1);
          }
          else
          {
            randChange = mConstants.GetRatingChangeBetweenTeams(t_1._Rating, t_2._Rating);
            t_1._Rating += randChange;
            t_2._Rating -= randChange;
            mDataManager.instance.SetAITeamWinsForGameAndSeason(t_1._Name, season, mDataManager.instance.GetAITeamWinsForGameAndSeason(t_1._Name, season) + 1);
            mDataManager.instance.SetAITeamLosesForGameAndSeason(t_2._Name, season, mDataManager.instance.GetAITeamLosesForGameAndSeason(t_2._Name, season) + 1);

          }
      }

      public bool isOnlineGame()
      {
        return false;
      }

      /// <summary>
      /// Drops the visitor's player list and then the team itself. GetVisitorTeam returns null
      /// afterwards, which UpdateMatchInterface checks for.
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
