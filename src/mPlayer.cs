/*
 * Holds one team member's name, stats, formation slot and movement state, and ties them to a
 * spawned scene object and an AI brain. Build spawns either a Photon-networked prefab or a local
 * Resources prefab, places it, binds this player to its control, then creates the brain and
 * applies the jersey. Build reads _Data and _Name, so both must be set before it runs. Destroy
 * must be given the same networked flag that Build was given.
 */
using UnityEngine;

public class mPlayer {


	private mPlayerControl _Control;
	private mAIBrain _AI;

	public enum STICK_SIZE{ SHORT_STICK, LONG_STICK}
	public STICK_SIZE stick_size;

	public string _Name = string.Empty;
	public mTeam _Team;
	private mFormationManager.Position_Names _Position;
	public mPlayerData _Data;
	public MovementStateManager.MOVE_STATE _Movement_State = MovementStateManager.MOVE_STATE.STANDARD;

	public mPlayer(mTeam n_Team){
		_Team = n_Team;
	}

	public void SetFormationPosition(mFormationManager.Position_Names n_Position){ _Position = n_Position; }
	public mFormationManager.Position_Names GetFormationPosition(){ return _Position; }

	public void Build(Vector3 _Position, Vector3 _Angles, bool isNetWorkObject){
		if (isNetWorkObject) {
			_Control = PhotonNetwork.Instantiate ("NetworkPlayer", _Position, Quaternion.Euler (_Angles), 0).GetComponent<mPlayerControl> ();

			// The order is fixed: SPEED, STRENGTH, REACTION, SHOOTING, PASSING, HANDLES. The
			// receiving SetData takes the array by position, so both sides must keep this order.
			int[] n_Stats = new int[6];
			n_Stats [0] = _Data.SPEED;
			n_Stats [1] = _Data.STRENGTH;
			n_Stats [2] = _Data.REACTION;
			n_Stats [3] = _Data.SHOOTING;
			n_Stats [4] = _Data.PASSING;
			n_Stats [5] = _Data.HANDLES;

			// OthersBuffered also delivers this call to clients that join later. The formation
			// slot travels as an int and is cast back on the receiving side.
			_Control._Photon_View.RPC ("SetData", PhotonTargets.OthersBuffered, _Name , n_Stats, (int) GetFormationPosition());

		} else {
			_Control = (GameObject.Instantiate (Resources.Load ("Player"), _Position, Quaternion.Euler (_Angles)) as GameObject).GetComponent<mPlayerControl>();
		}
		// Here _Position is the spawn-point parameter, which hides the formation-slot field of the
		// same name.
		_Control.MoveToPosition (_Position);
		// SetPlayer reads _Data._Display_Name and recomputes speed from the stats.
		_Control.SetPlayer (this);
		_Control.gameObject.transform.eulerAngles = _Angles;

		_AI = new mAIBrain (this);
		mJerseyManager.instance.SetJersey (this.GetObject(), this._Data._Jersey_Number);
	}


	/// <summary>
	/// The flag must match the one passed to Build. A networked object needs PhotonNetwork.Destroy
	/// so that the other clients remove their copies too.
	/// </summary>
	public void Destroy(bool isNetworkObject){
		if (isNetworkObject) {
			PhotonNetwork.Destroy (_Control.gameObject);
		} else {
			GameObject.Destroy (_Control.gameObject);
		}
	}

	public mPlayerControl GetObject(){ return _Control; }
	/// <summary>
	/// This only binds the control back to this player. The brain is left as it was.
	/// </summary>
	public void SetObject(mPlayerControl n_Control){
		_Control = n_Control;
		_Control.SetPlayer (this);
	}

	public mAIBrain GetBrain(){ return _AI;}
	public void SetBrain(mAIBrain n_AI){ _AI = n_AI; }

	public void SetMovementState(MovementStateManager.MOVE_STATE n_State){ _Movement_State = n_State; }
	public MovementStateManager.MOVE_STATE GetMovementState(){ return _Movement_State; }


}
