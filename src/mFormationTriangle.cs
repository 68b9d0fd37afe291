/*
 * Models a three-slot formation from three points, stored as a centroid plus each point's offset
 * in the ground plane. SetTriangleData fills two copies of that data. The original copy stays
 * fixed until SetTriangleData runs again, and GetOriginalP*, GetPlayerWithRotation and
 * ComputeOnBallTriangle read it. The working center is moved by AdjustPosition1–3, and
 * GetPosition1–3 read it after clamping to the field. SetPlayers must run before
 * ComputeOnBallTriangle, which matches the ball carrier against the stored players. GetOnBall1–3
 * return what it last computed.
 */
using UnityEngine;

/// <summary>
/// Setups up offense/defense formations for 5 man.
/// </summary>
public class mFormationTriangle
{
	private static float _Distance_To_Move_In = 3;
	/// <summary>
	/// Side limits on z used by GetPosition1–3. A slot past either limit is pulled back to it, and
	/// its x is shifted by the overflow.
	/// </summary>
	private static float _Max_Distance_To_Side = 20;
	private static float _Min_Distance_To_Side = -20;
	/// <summary>
	/// These x limits are applied after the z limits, so they also bound the x shift that z
	/// clamping causes.
	/// </summary>
	private static float _MIN_X = -38;
	private static float _MAX_X = 38;


	/// <summary>
	/// The o_ fields keep the triangle exactly as given to SetTriangleData, and _Center is the
	/// working copy. The offsets are never changed after that call, so the working triangle keeps
	/// its shape and only translates.
	/// </summary>
	private Vector3 o_Center;
	private Vector3 _Center;

	private Vector3 o_P_1_Offset;
	private Vector3 _P_1_Offset;

	private Vector3 o_P_2_Offset;
	private Vector3 _P_2_Offset;

	private Vector3 o_P_3_Offset;
	private Vector3 _P_3_Offset;

	/// <summary>
	/// Cached by ComputeOnBallTriangle. They keep their previous values (zero before the first
	/// assignment) when the ball carrier is none of the three players.
	/// </summary>
	private Vector3 _P1_OnBall;
	private Vector3 _P2_OnBall;
	private Vector3 _P3_OnBall;

	/// <summary>
	/// Index 0 pairs with slot 1, index 1 with slot 2 and index 2 with slot 3 in
	/// ComputeOnBallTriangle.
	/// </summary>
	private mPlayer[] _Players = new mPlayer[3];

	private int _Input_Player_Position = 1;



	public mFormationTriangle(Vector3 n_P1,Vector3 n_P2,Vector3 n_P3)
	{
		SetTriangleData(n_P1, n_P2, n_P3);
	}

	public void SetTriangleData(Vector3 n_P1,Vector3 n_P2,Vector3 n_P3)
	{
		// Centroid on the ground plane, with y dropped. Example: (0,0,0), (6,0,0) and (0,0,9) give
		// center (2,0,3) and slot 1 offset (-2,0,-3).
		float _Avg_X = (n_P1.x + n_P2.x + n_P3.x) / 3;
		float _Avg_Z = (n_P1.z + n_P2.z + n_P3.z) / 3;
		// Both centers are reset here, so calling this again discards any moves made by
		// AdjustPosition1–3.
		o_Center = _Center = new Vector3(_Avg_X, 0, _Avg_Z);

		o_P_1_Offset = _P_1_Offset = new Vector3(n_P1.x - _Center.x, 0, n_P1.z - _Center.z);
		o_P_2_Offset = _P_2_Offset = new Vector3(n_P2.x - _Center.x, 0, n_P2.z - _Center.z);
		o_P_3_Offset = _P_3_Offset = new Vector3(n_P3.x - _Center.x, 0, n_P3.z - _Center.z);
	}

	public void ComputeOnBallTriangle()
	{
		// Carrier is player 0. Within 7 units of slot 2's original spot, the spots rotate one
		// step: 1 takes 2's spot, 2 takes 3's and 3 takes 1's. Near slot 3 they rotate the other
		// way, and otherwise each slot keeps its own spot. Distance uses the player's full
		// position against spots at y 0.
		if(mBall.instance.owner.GetPlayer() == _Players[0])
		{
            if (Vector3.Distance(_Players[0].GetObject().transform.position,GetOriginalP2()) < 7)
            {
                _P1_OnBall = GetOriginalP2();
                _P2_OnBall = GetOriginalP3();
                _P3_OnBall = GetOriginalP1();
            }
            else if (Vector3.Distance(_Players[0].GetObject().transform.position, GetOriginalP3()) < 7)
            {
                _P1_OnBall = GetOriginalP3();
                _P2_OnBall = GetOriginalP1();
                _P3_OnBall = GetOriginalP2();
            }
            else
            {
                _P1_OnBall = GetOriginalP1();
                _P2_OnBall = GetOriginalP2();
                _P3_OnBall = GetOriginalP3();
            }
       }

		// Same two rotations for player 1. Near slot 3 the one-step rotation puts slot 2 on slot
		// 3's spot, and near slot 1 the reverse puts it on slot 1's, so the carrier's slot lands
		// on the spot it is near.
		if(mBall.instance.owner.GetPlayer() == _Players[1])
		{
            if (Vector3.Distance(_Players[1].GetObject().transform.position, GetOriginalP3()) < 7)
            {
                _P1_OnBall = GetOriginalP2();
                _P2_OnBall = GetOriginalP3();
                _P3_OnBall = GetOriginalP1();
            }
            else if (Vector3.Distance(_Players[1].GetObject().transform.position, GetOriginalP1()) < 7)
            {
                _P1_OnBall = GetOriginalP3();
                _P2_OnBall = GetOriginalP1();
                _P3_OnBall = GetOriginalP2();
            }
            else
            {
                _P1_OnBall = GetOriginalP1();
                _P2_OnBall = GetOriginalP2();
                _P3_OnBall = GetOriginalP3();
            }
		}
		
		// Player 2: near slot 1 the one-step rotation gives slot 3 slot 1's spot, and near slot 2
		// the reverse gives it slot 2's.
		if(mBall.instance.owner.GetPlayer() == _Players[2])
		{
            if (Vector3.Distance(_Players[2].GetObject().transform.position, GetOriginalP1()) < 7)
            {
                _P1_OnBall = GetOriginalP2();
                _P2_OnBall = GetOriginalP3();
                _P3_OnBall = GetOriginalP1();
            }
            else if (Vector3.Distance(_Players[2].GetObject().transform.position, GetOriginalP2()) < 7)
            {
                _P1_OnBall = GetOriginalP3();
                _P2_OnBall = GetOriginalP1();
                _P3_OnBall = GetOriginalP2();
            }
            else
            {
                _P1_OnBall = GetOriginalP1();
                _P2_OnBall = GetOriginalP2();
                _P3_OnBall = GetOriginalP3();
            }
		}
	}

	public Vector3 GetOnBall1()
	{
		return _P1_OnBall;
	}

	public Vector3 GetOnBall2()
	{
		return _P2_OnBall;
	}

	public Vector3 GetOnBall3()
	{
		return _P3_OnBall;
	}
	
	// _Dir 0 = CW | 1 = CCW |
	public Vector3 GetPlayerWithRotation(int id, float _Percent, float _Expand,int _Dir)
	{
		// Slides a slot along the triangle edges: _Percent 0–1 covers the first edge and 1–2 the
		// next. Any id other than 1 or 2 is treated as 3. Clockwise (_Dir 0), id 1 runs P1→P2→P3,
		// id 2 runs P2→P3→P1 and id 3 runs P3→P1→P2; counterclockwise reverses the order. Spots
		// are originals scaled by _Expand. Above 2, the point keeps extrapolating past the last
		// spot on the second edge.
		if(id == 1)
		{
			if(_Dir == 0)
			{
				if(_Percent <= 1)
				{
					return GetPosition(_Percent,GetOriginalP2(_Expand), GetOriginalP1(_Expand));
				}
				else
				{
					return GetPosition(_Percent - 1, GetOriginalP3(_Expand), GetOriginalP2(_Expand));
				}
			}
			else
			{
				if(_Percent <= 1)
				{
					return GetPosition(_Percent,GetOriginalP3(_Expand), GetOriginalP1(_Expand));
				}
				else
				{
					return GetPosition(_Percent - 1, GetOriginalP2(_Expand), GetOriginalP3(_Expand));
				}
			}
		}
		else if(id == 2)
		{
			if(_Dir == 0)
			{
				if(_Percent <= 1)
				{
					return GetPosition(_Percent, GetOriginalP3(_Expand), GetOriginalP2(_Expand));
				}
				else
				{
					return GetPosition(_Percent - 1, GetOriginalP1(_Expand), GetOriginalP3(_Expand));
				}
			}
			else
			{
				if(_Percent <= 1)
				{
					return GetPosition(_Percent,GetOriginalP1(_Expand), GetOriginalP2(_Expand));
				}
				else
				{
					return GetPosition(_Percent - 1, GetOriginalP3(_Expand), GetOriginalP1(_Expand));
				}
			}
		}
		else
		{
			if(_Dir == 0)
			{
				if(_Percent <= 1)
				{
					return GetPosition(_Percent, GetOriginalP1(_Expand), GetOriginalP3(_Expand));
				}
				else
				{
					return GetPosition(_Percent - 1,GetOriginalP2(_Expand),GetOriginalP1(_Expand));	
				}
			}
			else
			{
				if(_Percent <= 1)
				{
					return GetPosition(_Percent,GetOriginalP2(_Expand),GetOriginalP3(_Expand));
				}
				else
				{
					return GetPosition(_Percent - 1, GetOriginalP1(_Expand), GetOriginalP2(_Expand));
				}
			}
		}
	}
	
	public void SetPlayers(mPlayer p1,mPlayer p2,mPlayer p3)
	{
		_Players[0] = p1;
		_Players[1] = p2;
		_Players[2] = p3;
	}

	/// <summary>
	/// Interpolates from the net toward slot 1. _Percent 0 gives _Net_Position, 1 gives the clamped
	/// working spot, and larger values go past it on the same line.
	/// </summary>
	public Vector3 GetPosition1(float _Percent, Vector3 _Net_Position)
	{
		return GetPosition(_Percent,GetPosition1(),_Net_Position);
	}

	public Vector3 GetPosition2(float _Percent, Vector3 _Net_Position)
	{
		return GetPosition(_Percent, GetPosition2(), _Net_Position);
	}

	public Vector3 GetPosition3(float _Percent, Vector3 _Net_Position)
	{
		return GetPosition(_Percent, GetPosition3(), _Net_Position);
	}

	/// <summary>
	/// Setup the lerp.
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="_Percent">Percent.</param>
	/// <param name="_Start">Start.</param>
	/// <param name="_End_Position">End position.</param>
	private Vector3 GetPosition(float _Percent, Vector3 _Start, Vector3 _End_Position)
	{
		// Result is End - _Percent*(End - Start): End at 0, Start at 1. Vector3.Lerp clamps its
		// factor to 0–1, so above 1 the whole part is subtracted separately as _Correction.
		// Example: 2.5 gives End - 0.5*dir - 2*dir. A negative _Percent is clamped by Lerp and
		// yields _End_Position.
		float _Local_Percent = _Percent;

		Vector3 _Direction = (_End_Position - _Start);
		Vector3 _Correction = Vector3.zero;

		if(_Percent > 1)
		{
			float _Int = Mathf.Floor(_Percent);
			_Correction = _Direction * _Int;

			_Local_Percent -= Mathf.Floor(_Percent);
		}

		return _End_Position - Vector3.Lerp(Vector3.zero,_Direction,_Local_Percent) - _Correction;
	}

	public Vector3 GetPosition1()
	{
		Vector3 _Result = _Center + _P_1_Offset;

		// Overflow past a z limit shifts x down by the same amount. z 25 and x 10 become x 5, z
		// 20. For z -25, dif is -5, so x also drops by 5.
		if(_Result.z > _Max_Distance_To_Side)
		{
			float dif = _Result.z - _Max_Distance_To_Side;

			_Result = new Vector3(_Result.x - dif, 0,_Max_Distance_To_Side);
		}

		if(_Result.z < _Min_Distance_To_Side)
		{
			float dif = _Result.z - _Min_Distance_To_Side;


			_Result = new Vector3(_Result.x + dif, 0,_Min_Distance_To_Side);
		}

		// The x clamp runs last and leaves z unchanged.
		if(_Result.x > _MAX_X)
		{
			_Result = new Vector3(_MAX_X, 0,_Result.z);
		}
		
		if(_Result.x < _MIN_X)
		{
			_Result = new Vector3(_MIN_X, 0,_Result.z);
		}

		return _Result;
	}

	public Vector3 GetPosition2()
	{
		// Same clamping as GetPosition1, applied to slot 2.
		Vector3 _Result = _Center + _P_2_Offset;

		if(_Result.z > _Max_Distance_To_Side)
		{
			float dif = _Result.z - _Max_Distance_To_Side;
			
			_Result = new Vector3(_Result.x - dif, 0,_Max_Distance_To_Side);
		}
		
		if(_Result.z < _Min_Distance_To_Side)
		{
			float dif = _Result.z - _Min_Distance_To_Side;
			
			
			_Result = new Vector3(_Result.x + dif, 0,_Min_Distance_To_Side);
		}
		
		if(_Result.x > _MAX_X)
		{
			_Result = new Vector3(_MAX_X, 0,_Result.z);
		}
		
		if(_Result.x < _MIN_X)
		{
			_Result = new Vector3(_MIN_X, 0,_Result.z);
		}
		
		return _Result;
	}

	public Vector3 GetPosition3()
	{
		Vector3 _Result = _Center + _P_3_Offset;

		if(_Result.z > _Max_Distance_To_Side)
		{
			float dif = _Result.z - _Max_Distance_To_Side;
			
			_Result = new Vector3(_Result.x - dif, 0,_Max_Distance_To_Side);
		}
		
		if(_Result.z < _Min_Distance_To_Side)
		{
			float dif = _Result.z - _Min_Distance_To_Side;
			
			
			_Result = new Vector3(_Result.x + dif, 0,_Min_Distance_To_Side);
		}
		
		if(_Result.x > _MAX_X)
		{
			_Result = new Vector3(_MAX_X, 0,_Result.z);
		}
		
		if(_Result.x < _MIN_X)
		{
			_Result = new Vector3(_MIN_X, 0,_Result.z);
		}
		
		return _Result;
	}
	
	public void AdjustPosition1(Vector3 n_Position)
	{
		// Moves the whole working triangle so slot 1 lands on n_Position, and slots 2 and 3
		// follow. Example: center (0,0,0), offset (-2,0,-3) and n (5,0,5) give center (7,0,8).
		// Original, rotation and on-ball spots are unaffected.
		Vector3 nOffset = new Vector3(n_Position.x - _Center.x, 0, n_Position.z - _Center.z);
		
		Vector3 op_Offset = _P_1_Offset;

		_Center = _Center + (nOffset-op_Offset);
	}

	public void AdjustPosition2(Vector3 n_Position)
	{
		Vector3 nOffset = new Vector3(n_Position.x - _Center.x, 0, n_Position.z - _Center.z);
		
		Vector3 op_Offset = _P_2_Offset;
		
		_Center = _Center + (nOffset-op_Offset);
	}

	public void AdjustPosition3(Vector3 n_Position)
	{
		Vector3 nOffset = new Vector3(n_Position.x - _Center.x, 0, n_Position.z - _Center.z);
		
		Vector3 op_Offset = _P_3_Offset;
		
		_Center = _Center + (nOffset-op_Offset);
	}

	/// <summary>
	/// Gets the players.
	/// </summary>
	/// <returns>The players.</returns>
	public mPlayer[] GetPlayers()
	{
		// Returns the internal array itself, so writes through it change which players
		// ComputeOnBallTriangle compares against.
		return _Players;
	}

	public Vector3 GetOriginalP1()
	{
		return o_Center + o_P_1_Offset;
	}

	public Vector3 GetOriginalP2()
	{
		return o_Center + o_P_2_Offset;
	}

	public Vector3 GetOriginalP3()
	{
		return o_Center + o_P_3_Offset;
	}

	public Vector3 GetOriginalP1(float _Expand)
	{
		// Scales the offset about the original center: 2 doubles the slot's distance from it, and
		// 0 puts the slot on the center.
		return o_Center + (o_P_1_Offset * _Expand);
	}
	
	public Vector3 GetOriginalP2(float _Expand)
	{
		return o_Center + (o_P_2_Offset * _Expand);
	}
	
	public Vector3 GetOriginalP3(float _Expand)
	{
		return o_Center + (o_P_3_Offset * _Expand);
	}
}
