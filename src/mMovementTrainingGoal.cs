/*
 * Any collider entering this trigger scores a goal for team 0.
 */
using UnityEngine;

public class mMovementTrainingGoal : MonoBehaviour {

	public void OnTriggerEnter(Collider other)
	{
		GameController.instance.active_Interface.ScoreGoal(0);
	}
}
