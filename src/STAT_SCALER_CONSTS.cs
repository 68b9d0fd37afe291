/*
 * Holds numeric values for shot gravity and speed, shot accuracy meter ranges, side and corner
 * angle penalties to shot accuracy and goalie reaction, and passing. Each one is a public static
 * float that any code can read and also overwrite at runtime.
 */
using UnityEngine;

public class STAT_SCALER_CONSTS {

	public static float _SHOT_GRAVITY = -9.8f;
	public static float _BALANCE_MULTIPLIER = 3.0f;


	/// <summary>
	/// Private, so only code inside this class can read it.
	/// </summary>
	private static float BASE_SHOT_SPEED = 15;


	//Constants for MEASSURE_VISUAL_BAR;
	public static float BASE_SHOT_ACCURACY = 6;
	public static float SHOT_ADDATIVE_RANGE_METER = 12.0f;
	public static float SHOT_ADDATIVE_RANGE_STAT = 7.0f;

	//Constants for Side Angles + Penalties
	public static float _SIDE_ANGLE_PENALTY_MAX = 6f;
	public static float SHOT_ACC_SIDE_ANGLE_PENALTY = 1.5f;
	public static float SHOT_ACC_CORNER_ANGLE_PENALTY = 3f;

	public static float GOALIE_REACTION_SIDE_ANGLE_PENALTY = 1f;
	public static float GOALIE_REACTION_CORNER_ANGLE_PENALTY = 2;


	//Constants for the actual Shot Calc;
	public static float _PASS_ANGLE_DISTANCE_SCALAR = 20;
	public static float _PASS_SCALER = 1f;
}
