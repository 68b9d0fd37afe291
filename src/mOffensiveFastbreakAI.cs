/*
 * Runs a team's fast-break attack. MakeActive loads the Fast_Break_Offense formation into the
 * shared mAIManager, seeds the attacker triangle from it, swaps tether ownership between the two
 * offsides-tracked players and ends any active screens. RunAI is then called with the team and its
 * target net. It first pins the triangle corner held by the ball carrier to the carrier's
 * position. It then moves every other player except the input player by role, spreading attackers
 * out through HandleWiddening as the carrier gets farther from the net than its tether center.
 */
using System;
using UnityEngine;

public class mOffensiveFastbreakAI {

	/// <summary>
	/// Shared AI manager that holds the team, formation, triangles, goalie AI and offsides helpers
	/// used here.
	/// </summary>
	mAIManager _AI;

	public mOffensiveFastbreakAI(mAIManager n_AI) {
		_AI = n_AI;
	}

	public void MakeActive() {
		mFormation formation = new mFormation(mFormationManager.instance.GetFormation("Fast_Break_Offense"), _AI._Team);
		// The triangle is seeded after the formation is set because its three corners are read
		// from that formation's attacker positions.
		_AI.SetCurrentFormation(formation, true);
		_AI._Attacker_Triangle.SetTriangleData(
				formation.GetTransformPosition(mFormationManager.Position_Names.Attacker_1, _AI._Team.GetID()),
				formation.GetTransformPosition(mFormationManager.Position_Names.Attacker_2, _AI._Team.GetID()),
				formation.GetTransformPosition(mFormationManager.Position_Names.Attacker_3, _AI._Team.GetID()));

        // Each tether is handed to the other player, so the held player and the offsides player
        // trade formation spots. This happens only when both players exist.
        if (_AI.GetOffsidesHeldPlayer() != null && _AI.GetOffsidesPlayer() != null)
        {
            mFormationTether t1 = _AI.GetOffsidesHeldPlayer().GetTether();
            mFormationTether t2 = _AI.GetOffsidesPlayer().GetTether();
            t1.SetCurrentPlayer(_AI.GetOffsidesPlayer().GetPlayer());
            t2.SetCurrentPlayer(_AI.GetOffsidesHeldPlayer().GetPlayer());
        }

        // Each filled field position that is still blocking ends its screen. Empty positions are
        // skipped by the null checks, and the goalie is not checked.
        if (_AI._Team.Attacker_1 != null && _AI._Team.Attacker_1.GetObject().isBlocking) {
            _AI._Team.Attacker_1.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Attacker_2 != null && _AI._Team.Attacker_2.GetObject().isBlocking) {
            _AI._Team.Attacker_2.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Attacker_3 != null && _AI._Team.Attacker_3.GetObject().isBlocking) {
            _AI._Team.Attacker_3.GetObject().event_Manager.EndScreen();
        }

        if (_AI._Team.Midfielder_1 != null && _AI._Team.Midfielder_1.GetObject().isBlocking) {
            _AI._Team.Midfielder_1.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Midfielder_2 != null && _AI._Team.Midfielder_2.GetObject().isBlocking) {
            _AI._Team.Midfielder_2.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Midfielder_3 != null && _AI._Team.Midfielder_3.GetObject().isBlocking) {
            _AI._Team.Midfielder_3.GetObject().event_Manager.EndScreen();
        }
			
        if (_AI._Team.Defender_1 != null && _AI._Team.Defender_1.GetObject().isBlocking) {
            _AI._Team.Defender_1.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Defender_2 != null && _AI._Team.Defender_2.GetObject().isBlocking) {
            _AI._Team.Defender_2.GetObject().event_Manager.EndScreen();
        }
        if (_AI._Team.Defender_3 != null && _AI._Team.Defender_3.GetObject().isBlocking) {
            _AI._Team.Defender_3.GetObject().event_Manager.EndScreen();
        }
	}

	public void RunAI(mTeam _Team, Vector3 _Net) {
        bool posUpdate1 = false;
        bool posUpdate2 = false;
        // Only the ball carrier's corner is moved, so the triangle bends around where the carrier
        // actually is. A carrier in a defender or goalie slot moves no corner.
        for (int i = 0; i < _Team.player_List.Count; i++)
        {
            if (mBall.instance.owner == _Team.player_List[i].GetObject())
            {
                switch(_Team.player_List[i].GetFormationPosition())
                {
                    case mFormationManager.Position_Names.Midfielder_1:
                        _AI._Midfielder_Triangle.AdjustPosition1(_Team.player_List[i].GetObject().transform.position);
                        posUpdate1 = true;
                        break;
                    case mFormationManager.Position_Names.Midfielder_2:
                        _AI._Midfielder_Triangle.AdjustPosition2(_Team.player_List[i].GetObject().transform.position);
                        posUpdate1 = true;
                        break;
                    case mFormationManager.Position_Names.Midfielder_3:
                        _AI._Midfielder_Triangle.AdjustPosition3(_Team.player_List[i].GetObject().transform.position);
                        posUpdate1 = true;
                        break;
                    case mFormationManager.Position_Names.Attacker_1: 
                        _AI._Attacker_Triangle.AdjustPosition1(_Team.player_List[i].GetObject().transform.position);
                        posUpdate2 = true;
                        break;
                    case mFormationManager.Position_Names.Attacker_2:
                        _AI._Attacker_Triangle.AdjustPosition2(_Team.player_List[i].GetObject().transform.position);
                        posUpdate2 = true;
                        break;
                    case mFormationManager.Position_Names.Attacker_3:
                        _AI._Attacker_Triangle.AdjustPosition3(_Team.player_List[i].GetObject().transform.position);
                        posUpdate2 = true;
                        break;
                }
            }
        }
			
		Vector3 p;
		mFormationTether carrier_Tether;
		// The flattened carrier position and the tether come from the current owner, or from the
		// last owner while the ball is loose.
		if (mBall.instance.owner != null) {
			p = new Vector3 (mBall.instance.owner.transform.position.x, 0, mBall.instance.owner.transform.position.z);
			carrier_Tether = mBall.instance.owner.GetTether ();
		} else {
			p = new Vector3 (mBall.instance.last_Owner.transform.position.x, 0, mBall.instance.last_Owner.transform.position.z);
			carrier_Tether = mBall.instance.last_Owner.GetTether ();
		}

		float d1 = Vector3.Distance (carrier_Tether._Center, _Net);
		float d2 = Vector3.Distance (p, _Net);
		// Half of how much farther the carrier is from the net than its tether center, clamped to
		// 0..3. A center 20 away with the carrier 24 away gives 2; a carrier 30 away gives 5,
		// which is capped to 3; a carrier nearer the net gives 0.
		float widden_dist = (d2 - d1) * 0.5f;
		if (widden_dist < 0f) {
			widden_dist = 0f;
		}
		if (widden_dist >= 3f) {
			widden_dist = 3f;
		}

		for (int i = 0; i < _Team.player_List.Count; i++) {
			// The input player and the carrier get no role move here.
			if (_Team.player_List [i].GetObject () == MatchController.instance.GetInputPlayer () || 
				_Team.player_List[i].GetObject () == mBall.instance.owner) {
				continue;
			}
            // Players that the offsides handling has already moved are skipped for the rest of
            // this pass.
            if (_AI.HandleOffsidesMovement(_Team.player_List[i]))
            {
                continue;
            }
			switch (_Team.player_List [i].GetFormationPosition ()) {
				case mFormationManager.Position_Names.Attacker_1:
				Vector3 follow_P = _AI._Attacker_Triangle.GetOriginalP1();
				if (mBall.instance.transform.position.z >= 0) {
					follow_P = new Vector3 (follow_P.x, 0, -follow_P.z);
				}
					HandleWiddening (_Team.player_List [i], carrier_Tether, widden_dist, _Net);
					break;
				case mFormationManager.Position_Names.Attacker_2:
					HandleWiddening (_Team.player_List [i], carrier_Tether, widden_dist, _Net);
					break;
				case mFormationManager.Position_Names.Attacker_3:
					HandleWiddening (_Team.player_List [i], carrier_Tether, widden_dist, _Net);
					break;
                // Midfielders head to the triangle corners, one of which may have just been pinned
                // to the carrier.
                case mFormationManager.Position_Names.Midfielder_1:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI._Midfielder_Triangle.GetPosition1());
                    break;
                case mFormationManager.Position_Names.Midfielder_2:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI._Midfielder_Triangle.GetPosition2());
                    break;
                case mFormationManager.Position_Names.Midfielder_3:
                    _Team.player_List[i].GetBrain().TryMoveTo(_AI._Midfielder_Triangle.GetPosition3());
                    break;
                case mFormationManager.Position_Names.Defender_1:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Defender_2:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Defender_3:
                    _Team.player_List[i].GetBrain().GoToDefensivePosition();
                    break;
                case mFormationManager.Position_Names.Goalie:
                    // Goalie movement is handed to the manager's goalie AI rather than to this
                    // player's brain.
                    _AI._Goalie_AI.RunAI();
                break;
			}
		}
	}

	/// <summary>
	/// Players without a tether are left in place. Otherwise the target starts as the tether's
	/// perpendicular offense point against the carrier's tether.
	/// </summary>
	private void HandleWiddening(mPlayer _Player, mFormationTether carrier_Tether, float _Distance, Vector3 _Net) {
		if (_Player.GetObject ().GetTether () == null) { return; }
		Vector3 target = _Player.GetObject ().GetTether ().GetPerpendicularOffense (carrier_Tether);
		if (_Player.GetObject ().GetTether ().IsCentered ()) {
			// A centered tether instead pushes its center straight away from the net by _Distance,
			// then pulls the target toward the carrier tether's current player.
			target = _Player.GetObject ().GetTether()._Center + ((_Player.GetObject ().GetTether ()._Center - _Net).normalized * _Distance);
            Vector3 n = carrier_Tether._Current_Player.GetObject().transform.position - target;
            n.Normalize();
            float d = Vector3.Distance(carrier_Tether._Current_Player.GetObject().transform.position, target);
            // The pull is 3 times distance/15, with a floor of 0.1 on that ratio. At 30 units the
            // target moves 6 units toward the carrier; at 1 unit it moves only 0.3.
            float factor = d / 15f;
            if (factor < 0.1f) {
                factor = 0.1f;
            }
            target += n * (3.0f * factor);
		}
		// The move goes through the player's brain, which receives a fresh target every time RunAI
		// reaches this player.
		_Player.GetBrain ().TryMoveTo (target);
	}
}
