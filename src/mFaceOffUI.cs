/*
 * Runs the face-off countdown. Enable resets the count to 2, shows the first phase text, turns the
 * right stick highlight yellow and records the match time. Update then lowers the count every 1.2
 * seconds of match time: at 1 it shows the second phase, at 0 the third phase with a green
 * highlight and a switch to the face-off struggle state, and at -1 it hides the text.
 * ClickRJoystick turns stick or keyboard input into a direction and submits it with the meter's
 * distance, unless face-off data has already been received.
 */
using UnityEngine;
using UnityEngine.UI;

public class mFaceOffUI : MonoBehaviour
{
    public static mFaceOffUI instance;
    public GameObject _Container;
    
    private float _Time_Stamp;
    /// <summary>
    /// Countdown step: 2 shows the first phase, 1 the second, 0 the third, -1 hides the text; lower
    /// values match no case.
    /// </summary>
    private int _Count_Down = 2;
    private bool start_Counting = false;

    private float _AI_Response_Time;
    private float _AI_FaceOff_Time_Stamp;

    public Text _Face_Off_Text;
    private string _Phase_1 = "DOWN";
    private string _Phase_2 = "SET";
    private string _Phase_3 = "GO";

    void Awake()
    {
        instance = this;
        Clear();
    }

    void Update()
    {
        if (this.start_Counting)
        {
            // Timing follows the match clock, not frame time, and UpdateTimeStamp can restart the
            // current step's wait. Example: Enable at 10.0 shows the first phase until 11.2, the
            // second until 12.4, the third until 13.6, then hides the text.
            if (MatchStateManager.instance.GetMatchTime() - _Time_Stamp >= 1.2f)
            {
                _Count_Down--;
                _Time_Stamp = MatchStateManager.instance.GetMatchTime();
            }

            switch (_Count_Down)
            {
                case -1:
                    _Face_Off_Text.gameObject.SetActive(false);
                    break;

                case 0:                    
                    // Case 0 holds for many frames, so this state check keeps the highlight change
                    // and SetFaceOffStruggle from repeating.
                    if (MatchStateManager.instance.GetState() != MatchStateManager.Match_State.Face_Off_Struggle)
                    {
                        _Face_Off_Text.text = _Phase_3;
                        UltimateJoystick.UpdateHighlightColor("R_Joystick", Color.green);
                        UltimateJoystick.EnableExtraHighlight("R_Joystick", Color.green);
                        MatchStateManager.instance.SetFaceOffStruggle();
                    }
                    break;

                    
                case 1:
                    _Face_Off_Text.text = _Phase_2;
                    break;

                case 2:
                    _Face_Off_Text.text = _Phase_1;
                    break;

            }
        }
    }

    void Clear()
    {
        
    }

    public void Enable()
    {
        _Count_Down = 2;
        this._Container.SetActive(true);
        this.start_Counting = true;        
        _Face_Off_Text.text = _Phase_1;
        _Time_Stamp = MatchStateManager.instance.GetMatchTime();
        _Face_Off_Text.gameObject.SetActive(true);

        UltimateJoystick.UpdateHighlightColor("R_Joystick", Color.yellow);
        UltimateJoystick.EnableExtraHighlight("R_Joystick", Color.yellow);

        this._AI_Response_Time = Random.Range(mConstants._FACE_OFF_MIN_REACTION, mConstants._FACE_OFF_MAX_REACTION);

        MatchController.instance.ResetButtonStates();

    }

    public void UpdateTimeStamp(float _Time)
    {
        _Time_Stamp = _Time;
    }

    void Complete(Vector2 _Dir)
    {
        start_Counting = false;
        UltimateJoystick.DisableExtraHighlight("R_Joystick");

        MatchController.instance.ResetButtonStates();
    }

    public void ClickRJoystick()
    {
        if (!MatchStateManager.instance.IsFaceOffDataRecieved())
        {
            mVisualMeter.instance.SetFaceOffInput();

            // CONVERT INPUT STICS DIRECTION INTO A MOVE DIRECTION
            Vector2 _Dir = UltimateJoystick.GetPosition("L_Joystick");

            float _X = Input.GetAxis("Horizontal");
            float _Y = Input.GetAxis("Vertical");

            // GET PC DIR IF NEEDED
            if (_X != 0 || _Y != 0)
            {
                _Dir = new Vector2(_X, _Y);
                // Keyboard input overrides the touch stick whenever either axis is non-zero; a
                // diagonal (1, 1) has length about 1.414 and is clamped to 1.4.
                _Dir = Vector2.ClampMagnitude(_Dir, 1.4f);
            }

            _Dir *= MatchCamera.instance._Player_Offset;
            // Rotates the scaled input a quarter turn: (a, b) becomes (-b, a).
            Vector2 _AndDir = new Vector2(-_Dir.y, _Dir.x);

            // DEFAULT TO TOWARDS OPPONENT GOAL
            if (_AndDir == Vector2.zero)
            {
                _AndDir = new Vector2(1, 0);
            }

            // SET DATA
            if (GameController.instance.GetPlayerID() == 0)
                MatchStateManager.instance.SetFaceOffResolveData(0, _AndDir, mVisualMeter.instance._Dist_From_Center);
            else
                MatchStateManager.instance.SetFaceOffResolveData(1, _AndDir, mVisualMeter.instance._Dist_From_Center);
        }
    }

    public void Disable()
    {
        this._Container.SetActive(false);
    }
}
