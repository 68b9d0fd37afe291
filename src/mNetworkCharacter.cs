/*
 * Smooths the movement of a character owned by another client between network updates. The owner
 * writes its position and a speed ratio each serialize tick. Other clients read these into shared
 * fields and project a goal point ahead along the last movement direction, scaled by message lag.
 * Each frame, Update then moves the remote copy toward that goal, or snaps it to the received
 * position.
 */
using UnityEngine;

public class mNetworkCharacter : Photon.MonoBehaviour {
    Vector3 realPosition = Vector3.zero;
	Vector3 lastRealPosition = Vector3.zero;
	Vector3 estimatedGoal = Vector3.zero;
	/// <summary>
	/// Received ratio of the agent's actual speed to GetSpeed(). It is 0 when the character stands
	/// still or has no control component.
	/// </summary>
	float c_Speed = 0;
	mPlayerControl _Control;
	Vector3 _Estimated_Velocity;
	GameObject _GO_1, _GO_2;

	void Start () {
		_Control = transform.gameObject.GetComponent<mPlayerControl>();
		_Estimated_Velocity = Vector3.zero;
       
    }
	
	
	void Update () {
		if (photonView.isMine == true)
		{
			/// if you are the owner.. YOU should be moving it 100% and it should be atuhorative (we send to server and send out to everyone else)
		}
		else
		{
			UpdateNetworkPosition();
		}
	}
	
  

	float GetSpeed()
    {
		if (_Control != null && _Control.NM_Agent != null)
        {
			// Expected movement speed, with a 2.5 offset added to the stat-based value; 0 when the
			// control or its agent is missing.
			return _Control.movement_Manager._SPEED_WITH_STATS + 2.5f;
        }

		return 0.0f;
    }
	

	



	void UpdateNetworkPosition ()
	{
		float _Distance = Vector3.Distance(transform.position, estimatedGoal);

		// When the character is stopped, or more than 6 units from the goal, it snaps to the last
		// received position instead of sliding.
		if (c_Speed == 0)
		{
			transform.position = realPosition;
		}
		else if (_Distance > 6f)
        {
			transform.position = realPosition;
        }
		else if (_Distance > 0.5f && c_Speed != 1)
        {
			// A positive dot means the copy sits ahead of the received position, on the goal side,
			// so it slows by up to 30% at 2 units; otherwise it speeds up by up to 30% at 6 units.
			// Example: distance 1 with a positive dot gives 1 - 0.3 * 0.5 = 0.85.
			Vector3 _D1 = (transform.position - realPosition).normalized;
			Vector3 _D2 = (estimatedGoal - realPosition).normalized;
			float _Dot = Vector3.Dot(_D2, _D1);

			float _CSpeed = 1;
			if(_Dot > 0)
            {
				_CSpeed = 1 - (0.3f * (Mathf.Clamp(_Distance, 0, 2)/2));
			}
			else
            {
				_CSpeed = 1 + (0.3f * (Mathf.Clamp(_Distance, 0, 6) / 6));
			}

			transform.position += (estimatedGoal - transform.position).normalized * (GetSpeed() * (c_Speed * _CSpeed)) * Time.deltaTime;

		}
		else
        {

			transform.position += (estimatedGoal - transform.position).normalized * (GetSpeed() * c_Speed) * Time.deltaTime;
		}
	}

	void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting == true)
		{
			stream.SendNext(transform.position);

			if (_Control != null)
			{
				// Sends a ratio rather than raw speed, so each receiver multiplies it back by its
				// own GetSpeed().
				stream.SendNext(_Control.NM_Agent.velocity.magnitude / GetSpeed());
			}
			else
			{
				stream.SendNext(0.0f);
			}



		}
		else
		{
			// The previous position is saved before it is overwritten, so the difference gives the
			// direction of travel.
			lastRealPosition = realPosition;
			realPosition = (Vector3)stream.ReceiveNext();
			c_Speed = (float)stream.ReceiveNext();

			float lag = Mathf.Abs((float)(PhotonNetwork.time - info.timestamp));
			_Estimated_Velocity = (realPosition - lastRealPosition);

			
			// Example: speed 5, c_Speed 1 and lag 0.1 s give (0.1 + 0.1) * 5 = 1 unit beyond
			// realPosition.
			estimatedGoal = realPosition + (_Estimated_Velocity.normalized) * (GetSpeed() * c_Speed) * (lag + 0.1f);

		}
	}


}
