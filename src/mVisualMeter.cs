/*
 * Runs one on-screen timing bar that shots, checks and face-offs share, reached through the static
 * instance set in Awake. A start method arms a mode and resets the shared timer. While the bar is
 * active, Update animates the fill every frame and keeps the bar on the input player. A complete
 * or input call then stores the fill in _Last_Fill_Percent for other code to read, and once no
 * mode is running the bar hides itself after a short hover.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class mVisualMeter : MonoBehaviour
{

	void Awake()
	{
		instance = this;
		DisableShotBar();
	}

	/// <summary>
	/// Seconds for the fill to rise from 0 to 1, used by both the shot and check sweeps.
	/// </summary>
	private float _Shot_Acc_Half_Time = .35f;
	private float _Check_Bar_Half_Time = .35f;
	private static float SHOT_BAR_HOVER_DELAY = 1f;

	public GameObject _Shot_Container;
	public Image _Shot_Fill;
	public Image _Boarder;

	public RectTransform _Shot_Top_Ref;
	public RectTransform _Inner_Container;

	private float _Shot_Acc_Timer = 0f;

	//For block, steal, check, etc. Essentially non-shot time bar
	private float _Check_Bar_Timer = 0f;

	private bool isBarActive = false;
	private bool isShotOverTop = false;

	private bool isCheckComplete = true;
	private bool isShotComplete = true;

	public GameObject _Check_Addative_Obj;
	private bool isPerfectAnimPlaying = false;
	private float perfectTimeStamp;

	public Color _Base;
	public Color _Flash;

	private bool isShootingDown = false;
	private bool isBlockingDown = false;

	private bool isFaceOffDown = false;
	private bool isFaceOffComplete = true;

	public float _Last_Fill_Percent;
	public float _Last_Face_Off_Low;
	public float _Last_Face_Off_High;
	public float _Last_Check_Low;
	public float _Last_Check_High;
	public float _Dist_From_Center;


	public static mVisualMeter instance;






	void Update()
	{
		if (isBarActive) {
			UpdateShotAccuracy();

			//Sync the container to the player's body
			if (MatchController.instance.GetInputPlayer () != null) {
				_Shot_Container.transform.position = MatchController.instance.GetInputPlayer ().transform.position;
			}
		}

	}

	public bool GetBarActive()
	{
		return isBarActive;
	}

	public void SetCheckBar()
	{
		isBarActive = true;
		isBlockingDown = true;

		isCheckComplete = false;
		_Shot_Acc_Timer = 0f;

		RectTransform ref_Addative = _Check_Addative_Obj.GetComponent<RectTransform>();
		float strengthStat = (float)MatchController.instance.GetInputPlayer().GetPlayer()._Data.STRENGTH;
		// The zone width in percent grows with STRENGTH and is centered on 50: STRENGTH 99 gives
		// 25, so Low 0.375 and High 0.625, while STRENGTH 0 gives 0.475 to 0.525.
		float _Base_range = 5f + 20f * (strengthStat / 99f);


		_Last_Check_High = (50 + (_Base_range / 2)) / 100f;
		_Last_Check_Low = (50 - (_Base_range / 2)) / 100f;

		ref_Addative.anchorMin = new Vector2(_Last_Check_Low, ref_Addative.anchorMin.y);
		ref_Addative.anchorMax = new Vector2(_Last_Check_High, ref_Addative.anchorMax.y);


		_Shot_Container.gameObject.SetActive (true);
		_Shot_Fill.fillAmount = 0;
		_Check_Addative_Obj.SetActive (true);
	}

	public void SetCheckBarComplete()
	{
		isCheckComplete = true;
		isBlockingDown = false;

		_Last_Fill_Percent = _Shot_Fill.fillAmount;
	}




	public void SetShotBarStart()
	{
		isBarActive = true;
		isShootingDown = true;
		isShotComplete = isShotOverTop = false;
		_Shot_Acc_Timer = 0f;

		_Shot_Container.gameObject.SetActive (true);
		_Shot_Fill.fillAmount = 0;
	}

	public void SetShotbarComplete()
	{

		Vector3 shotVector = UltimateJoystick.GetPosition ("L_Joystick");
		float xAxis = Input.GetAxis ("Horizontal");
		float yAxis = Input.GetAxis ("Vertical");

		if (xAxis != 0 || yAxis != 0) {
			shotVector = new Vector2 (xAxis, yAxis);
		}

		// Stick X and Y become world X and Z on the ground plane, and a zero stick gives a zero
		// vector.
		shotVector = new Vector3 (shotVector.x, 0, shotVector.y).normalized;

		isShotComplete = true;
		isShootingDown = false;
		// On the automatic release from UpdateShotAccuracy this is the previous frame's fill,
		// because that frame's value is written afterwards.
		_Last_Fill_Percent = _Shot_Fill.fillAmount;

		MatchController.instance.GetInputPlayer().event_Manager.ShootBall(shotVector, mVisualMeter.instance._Last_Fill_Percent);
	}

	public void SetFaceOffbar()
	{
		isBarActive = true;
		isFaceOffDown = true;
		_Shot_Acc_Timer = 0;
		isFaceOffComplete = false;

		_Shot_Container.gameObject.SetActive (true);
		_Check_Addative_Obj.SetActive (true);

		RectTransform ref_Addative = _Check_Addative_Obj.GetComponent<RectTransform>();
		float reaction_stat = 0f;


		if (GameController.instance.GetPlayerID () == 0) {
			reaction_stat = GameController.instance.active_Interface.GetLocalTeam ().Midfielder_1._Data.REACTION;
		} else {
			reaction_stat = GameController.instance.active_Interface.GetVisitorTeam ().Midfielder_1._Data.REACTION;
		}

		// Width in percent: reaction 0 gives 5 and 99 gives 15, and the int cast floors, so
		// reaction 50 gives 10.
		int _Base_range = 5 + (int)(10 * (reaction_stat / 99));
		// The int overload excludes its max, so the top edge is a whole percent from the width to
		// 100 and Low stays at or above 0; width 10 with draw 40 gives 0.30 to 0.40.
		int _Middle_Line_Last = UnityEngine.Random.Range(_Base_range, 100 + 1);

		_Last_Face_Off_High = (_Middle_Line_Last / 100f);
		_Last_Face_Off_Low = _Last_Face_Off_High - ((float)_Base_range / 100);

		ref_Addative.anchorMin = new Vector2(_Last_Face_Off_Low, ref_Addative.anchorMin.y);
		ref_Addative.anchorMax = new Vector2(_Last_Face_Off_High, ref_Addative.anchorMax.y);


		_Dist_From_Center = 0f;


	}

	public void SetFaceOffInput()
	{
		// Freezes the face-off sweep on this fill until SetFaceoffComplete clears isFaceOffDown.
		isFaceOffComplete = true;
		_Last_Fill_Percent = _Shot_Fill.fillAmount;

		// The distance is how far the fill lies outside the zone, e.g. fill 0.25 against 0.30–0.40
		// gives 0.05; inside the zone, both values become 0.
		if (_Last_Fill_Percent < _Last_Face_Off_Low) {
			_Dist_From_Center = _Last_Face_Off_Low - _Last_Fill_Percent;
		} else if (_Last_Fill_Percent > _Last_Face_Off_High) {
			_Dist_From_Center = _Last_Fill_Percent - _Last_Face_Off_High;
		} else {
			_Last_Fill_Percent = 0f;
			_Dist_From_Center = 0f;
		}
	}

	public void SetFaceoffComplete()
	{
		isFaceOffDown = false;
		_Last_Fill_Percent = _Shot_Fill.fillAmount;
		// Resetting the timer gives the hover branch a full second before the bar hides.
		_Shot_Acc_Timer = 0f;
	}

	public void DisableShotBar()
	{
		isPerfectAnimPlaying = false;
		isBarActive = false;

		_Shot_Container.gameObject.SetActive (false);
		_Check_Addative_Obj.SetActive (false);

		isFaceOffDown = isShootingDown = isBlockingDown = false;
		isCheckComplete = isShotComplete = true;
	}

	public void ActivatePerfectAnimation()
	{
		isPerfectAnimPlaying = true;
		perfectTimeStamp = Time.time;
	}

	private void UpdateShotAccuracy()
	{
		// Branch order sets priority: perfect flash, then an unfinished shot, then an unfinished
		// check, then face-off, and otherwise the hover countdown.
		if (isPerfectAnimPlaying) {
			float tBreath = Time.time - perfectTimeStamp;
			if (tBreath > 1.5f) {
				_Boarder.color = _Base;
				DisableShotBar ();
				return;
			}
			float lerp = Mathf.PingPong (Time.time * 0.5f, 1);
			_Boarder.color = Color.Lerp (_Base, _Flash, lerp);
		}
		else if (!isShotComplete) {
			//normalized
			float shotAcc_normalized = _Shot_Acc_Timer / _Shot_Acc_Half_Time;
			_Shot_Acc_Timer += Time.deltaTime;
			if (!isShotOverTop) {
				if (shotAcc_normalized >= 1f) {
					shotAcc_normalized = 1f;
					isShotOverTop = true;
				}
			} else {
				// Past the top the ratio mirrors as 2 - t/0.35: at 0.5 s the fill is 0.57, and it
				// reaches 0 at 0.7 s, where the shot releases itself.
				shotAcc_normalized = 2f - shotAcc_normalized;

				if (shotAcc_normalized <= 0f) {
					SetShotbarComplete ();
					shotAcc_normalized = 0f;
				}
			}
			// Fills from 0.95 upward show as full, which is about 17 ms on either side of the
			// peak.
			if (shotAcc_normalized >= 0.95f) {
				shotAcc_normalized = 1f;
			}

			_Shot_Fill.fillAmount = shotAcc_normalized;
			
		} else if (!isCheckComplete) {
			// A triangle wave with a 0.7 s period runs until SetCheckBarComplete: timer 0.49 s
			// gives 1.4, folded to 0.6.
			float shotAcc_normalized = _Shot_Acc_Timer / _Shot_Acc_Half_Time;
			_Shot_Acc_Timer += Time.deltaTime;

			//Convert to 0 - 2
			shotAcc_normalized = shotAcc_normalized % 2f;

			//Convert to 0 - 1 - 0
			if (shotAcc_normalized > 1f) {
				shotAcc_normalized = 2 - shotAcc_normalized;
			}

			_Shot_Fill.fillAmount = shotAcc_normalized;
		}
		else if (isFaceOffDown) {
			if (!isFaceOffComplete) {
				// The same triangle wave with a 0.6 s half time: timer 0.9 s gives 1.5, folded to
				// 0.5.
				float shotAcc_normalized = _Shot_Acc_Timer / 0.6f;
				_Shot_Acc_Timer += Time.deltaTime;

				shotAcc_normalized = shotAcc_normalized % 2f;

				if (shotAcc_normalized > 1f) {
					shotAcc_normalized = 2 - shotAcc_normalized;
				}

				_Shot_Fill.fillAmount = shotAcc_normalized;
			}
		}
		else{
			// The shot and check complete calls leave the timer running, so a check released at
			// 0.5 s hides 0.5 s later.
			_Shot_Acc_Timer += Time.deltaTime;

			if (_Shot_Acc_Timer >= SHOT_BAR_HOVER_DELAY) {
				DisableShotBar ();
			}
		}
	}
}
