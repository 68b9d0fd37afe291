using UnityEngine;

/// <summary>
/// One anchored formation spot on the pitch, held by a current player that can be swapped with a
/// neighbouring tether while the original player is kept.
/// </summary>
public class mFormationTether
{
	public Vector3 _Center ;
	public mFormationTether _Clockwise_Tether;
	public mFormationTether _Counter_Clockwise_Tether;
	public float _Radius = 4.0f;
	public float _Inlfuence = 10.0f;
	public float _Extention = 6.0f;
	public mPlayer _Current_Player;
	public mPlayer _Original_Player;
	private bool isCentered = false;

	public mFormationTether(Vector3 n_Center, mPlayer _Player)
	{
		_Center = n_Center;
		_Original_Player = _Current_Player = _Player;

		// Team 1 plays the mirrored half, so the spot is reflected across x = 0 and its y is
		// flattened to 0; a null player skips the mirror but still fails at the SetTether call
		// below.
		if(_Current_Player != null && _Current_Player._Team.GetID() == 1)
		{
			_Center = new Vector3(-_Center.x, 0, _Center.z);
		}

		// The player object keeps a back-reference to this tether, so every change of holder must
		// go through SetTether as well.
		_Player.GetObject().SetTether(this);
	}

	public bool IsCentered()
	{
		return isCentered ;
	}

	/// <summary>
	/// Sets the current player.
	/// </summary>
	/// <param name="_Player">Player.</param>
	public void SetCurrentPlayer(mPlayer _Player)
	{
		_Current_Player = _Player;
		_Player.GetObject().SetTether(this);
	}

	/// <summary>
	/// The offset is applied equally to x and z, so the point slides along the diagonal; with
	/// _Radius 4 and _Dot 0.5 it is _Center + (2, 0, 2).
	/// </summary>
	public Vector3 GetTetherPosition(float _Dot)
	{
		return _Center + new Vector3(_Radius * _Dot,0,_Radius * _Dot);
	}

	/// <summary>
	/// Attempts to load the center tether position based on the calling tether position.
	/// </summary>
	/// <returns><c>true</c>, if replaced, <c>false</c> otherwise.</returns>
	/// <param name="t_Tether">Tether to center around.</param>
	public bool TryReplaceTether(mFormationTether t_Tether)
	{
		Vector3 _Local_Player
			= new Vector3(t_Tether._Current_Player.GetObject().transform.position.x,0,t_Tether._Current_Player.GetObject().transform.position.z);

		float _Dist = Vector3.Distance(_Local_Player, _Center);

		if(_Dist <= _Radius)
		{
			// The other tether's player is saved first because SetCurrentPlayer overwrites it.
			mPlayer _Temp = t_Tether._Current_Player;
			t_Tether.SetCurrentPlayer(_Current_Player);
			SetCurrentPlayer(_Temp);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Gets the perpendicular offense position.
	/// </summary>
	/// <returns>The perpendicular offense position.</returns>
	/// <param name="t_Tether">T_ tether.</param>
	public Vector3 GetPerpendicularOffense(mFormationTether t_Tether)
	{
		Vector3 _Local_Player
			= new Vector3(t_Tether._Current_Player.GetObject().transform.position.x,0,t_Tether._Current_Player.GetObject().transform.position.z);
		float _Dist = Vector3.Distance(_Local_Player, _Center);

		// Once the player is _Inlfuence (10) or more from this spot, the spot stays at its anchor.
		if(_Dist >= _Inlfuence)
		{
			isCentered = true;
			return _Center;
		}
		else
		{
			isCentered = false;
		}

		Vector3 _Direction = (_Local_Player - t_Tether._Center).normalized;
		// How far the player has strayed from their own spot, as a fraction of that tether's
		// radius, clamped to 0..1 so the shift never exceeds _Extention.
		float _Percent = Vector3.Distance(_Local_Player,t_Tether._Center) / t_Tether._Radius;

		if(_Percent > 1)
		{
			_Percent = 1;
		}

		if(_Percent < 0)
		{
			_Percent = 0;
		}

		// The sign tells whether the player moved toward this spot or away from it, and picks
		// which of the two perpendicular directions is used.
		float _Dot = Vector3.Dot((_Center - t_Tether._Center).normalized,(_Local_Player - t_Tether._Center).normalized);

		if(_Dot >= 0)
		{
			// Swapping x and z and negating one turns the movement direction sideways; with _Percent 0.5 and
			// _Extention 6 the spot moves 3 units.
			return _Center + new Vector3(-_Direction.z,0,_Direction.x) * _Extention * _Percent;
		}
		else
		{
			return _Center + new Vector3(_Direction.z,0,-_Direction.x) * _Extention * _Percent;
		}
	}

	/// <summary>
	/// Gets the tether position from distance to the player.
	/// </summary>
	/// <returns>The tether position from distance.</returns>
	/// <param name="_Local_Actor">Local actor.</param>
	public Vector3 GetTetherPositionFromDistance(Vector3 _Local_Actor)
	{
		Vector3 _Computed_Position = Vector3.zero;
		float _Distance = Vector3.Distance(_Local_Actor,_Center);
		int _Direction = 1;

		if(_Distance <= 15)
		{
			Vector3 _Direction_setup = _Center - _Local_Actor;
		

			_Direction_setup = new Vector3(_Direction_setup.x,0, _Direction_setup.z).normalized;

			// An actor 5 units away gives a point 10 units past the spot on the far side from the
			// actor.
			float _Computed_Dist = Mathf.Clamp(15 - _Distance, 0, 15);

			_Computed_Position = _Center + (_Direction_setup * _Computed_Dist);
		}
		else if(_Distance <= 30)
		{
			Vector3 _Direction_setup = _Local_Actor - _Center;
			

			_Direction_setup = new Vector3(_Direction_setup.x,0, _Direction_setup.z).normalized;

			// An actor 20 units away gives a point 5 units from the spot toward the actor.
			float _Computed_Dist = Mathf.Clamp(_Distance - 15, 0, 15);

			_Computed_Position = _Center + (_Direction_setup * _Computed_Dist);
		}
		else
		{
			Vector3 _Direction_setup = _Local_Actor - _Center;

			_Direction_setup = new Vector3(_Direction_setup.x,0, _Direction_setup.z).normalized;

			float _Computed_Dist = Mathf.Clamp(_Distance - 15, 0, 15);

			_Computed_Position = _Center + (_Direction_setup * _Computed_Dist);
		}

		return _Computed_Position;
	}
}
