/*
 * Routes player input during a match. A single MatchInputManager keeps the current input strategy,
 * and its own Update is empty, so each frame's input runs only when something calls UpdateInput,
 * which hands off to that strategy. ChangeInputState swaps the strategy; Awake installs
 * mMatchInputGeneral. The strategies combine WASD keys, the on-screen "L_Joystick" and Unity's
 * axes into a direction on the world X/Z plane, and some of them move or pass with the player
 * MatchController reports as the input player. The manager also hands control to a better-placed
 * teammate and fires the pass button's action.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MatchInputManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and read through by every strategy class, so a MatchInputManager must have
    /// woken before any strategy's UpdateInput runs.
    /// </summary>
    public static MatchInputManager instance;

    private Vector3 move_Dir;
    private Vector3 prev_Dir;
    private Vector3 cur_Dir;
    private Vector3 stick_Dir;
    private Vector3 prev_Stick_Dir;
    private Vector3 cur_Stick_Dir;
    private Vector3 exit_Dir;
    private bool Stick_Outside;
    private bool Flick_Flag;

    /// <summary>
    /// Set by mMatchInputGeneral once input has stayed at zero for more than two updates in a row
    /// while the match is Playing; any movement clears it.
    /// </summary>
    public bool isPlayerAutoRun;

    private Vector3 Flick_Dir = Vector3.zero;
    private bool Flick_Available = true;

    mMatchInputInterface input_Control;

    private void Awake() {
        instance = this;

        move_Dir = Vector3.zero;
        cur_Dir = Vector3.zero;

        // Stays the active strategy until ChangeInputState is called.
        input_Control = new mMatchInputGeneral();
    }

    public void ChangeToClosestPlayer() {
        // Nothing changes while control is locked or while the input player holds the ball, so the
        // ball carrier is never switched away.
        if (!MatchStateManager.instance.isControlAvailable || mBall.instance.owner == MatchController.instance.GetInputPlayer()) { return; }

        // Starting values of 999 are larger than any real distance or angle, so the first
        // candidate that qualifies replaces them.
        float distance = 999;   //comparing against the ball
        float angle = 999;      //vector3.angle to compare player direction vs ball vector
        Vector3 controlling_player_dir = Vector3.zero; //player direction
        mPlayer new_controller = null;
        List<mPlayer> selected_team = new List<mPlayer>();

        //determine which team, and the players on it
        if (GameController.instance.GetPlayerID() == 0) {
            // Player ID 0 controls the local team; the net's world position is used as a direction
            // from the world origin, not as a point.
            selected_team = GameController.instance.active_Interface.GetLocalTeam().player_List;
            //forward direction player is facing
            controlling_player_dir = MatchController.instance.Local_Net.transform.position;
        } else {
            selected_team = GameController.instance.active_Interface.GetVisitorTeam().player_List;
            //forward direction player is facing
            controlling_player_dir = MatchController.instance.Visitor_Net.transform.position;
        }

        // The angle test uses the holder's position when the ball is owned; the distance test
        // below always uses the ball itself, flattened to y = 0.
        Vector3 match_ball_position = mBall.instance.transform.position;
        if (mBall.instance.owner != null) {
            match_ball_position = mBall.instance.owner.transform.position;
        }

        // At least one non-goalie is needed here, or new_controller is still null when
        // SetInputPlayer is reached.
        for (int i = 0; i < selected_team.Count; i++) {
            //skip the goalie
            if (selected_team[i].GetFormationPosition() == mFormationManager.Position_Names.Goalie) continue;

            //vector3.distance(x, y) to find the distance between the ball and the players
            
            Vector3 Ball_Dir = (selected_team[i].GetObject().transform.position - match_ball_position);

            // Angle between the net direction and the vector from the ball to this player.
            float tempAngle = Vector3.Angle(controlling_player_dir.normalized, Ball_Dir.normalized);
            float tempDistance = Vector3.Distance(new Vector3(mBall.instance.transform.position.x, 0, mBall.instance.transform.position.z),
                new Vector3(selected_team[i].GetObject().transform.position.x, 0, selected_team[i].GetObject().transform.position.z));

            //available to switch control player priority: direction the ball is facing and then shortest distance
            if (tempAngle <= 60 && tempDistance < distance) {
                // First rule: a player within 60 degrees who is nearer than the current pick
                // replaces it.
                angle = tempAngle;
                new_controller = selected_team[i];
                distance = tempDistance;
            }

            // Fallback, where && binds before ||: the first non-goalie is always taken, and later
            // players replace a pick only if its angle was over 60 and they are nearer. Example: A
            // at 80 degrees, 5 units is taken; B at 30 degrees, 8 units is not (8 is not under 5);
            // C at 90 degrees, 3 units replaces A.
            if (new_controller == null || angle > 60 && tempDistance < distance) {
                angle = tempAngle;
                new_controller = selected_team[i];
                distance = tempDistance;
            }
        }
        //assign the player to the control input
        MatchController.instance.SetInputPlayer(new_controller.GetObject());
    }

    public void ActivatePassButtonUI() {

        // Passes toward MatchController's stored pass target, but only when the input player is in
        // CONTROLLING state and is the ball's owner.
        if (MatchController.instance.GetInputPlayer().stateManager.getState() == mPlayerStateManager.mPlayerState.CONTROLLING && mBall.instance.owner != null && mBall.instance.owner == MatchController.instance.GetInputPlayer()) {

            MatchController.instance.GetInputPlayer().event_Manager.PassBall(MatchController.instance._Current_Pass_Target);
        }
    }
    
    /// <summary>
    /// Left empty; per-frame input comes from UpdateInput.
    /// </summary>
    void Update () {
        
	}
    /// <summary>
    /// Only swaps the reference; the strategies' EnterState and ExitState are not called here.
    /// </summary>
    public void ChangeInputState(mMatchInputInterface n_Input_Control) {
        input_Control = n_Input_Control;
    }
    public void UpdateInput() {
        input_Control.UpdateInput();
    }

    //--------------------------------

    public Vector3 GetAllLeftInput() {

        // W adds -X, S adds +X, A adds -Z, D adds +Z, so opposite keys cancel. The sum is
        // normalized, so W+D gives about (-0.71, 0, 0.71), and no keys give zero.
        Vector3 _Dir = Vector3.zero;
        if (Input.GetKey(KeyCode.A)) {
            _Dir += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.D)) {
            _Dir += new Vector3(0, 0, 1);
        }
        if (Input.GetKey(KeyCode.W)) {
            _Dir += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.S)) {
            _Dir += new Vector3(1, 0, 0);
        }

        return _Dir.normalized;
    }

    public Vector3 GetLeftInput() {

        Vector3 _Dir = Vector3.zero;
        
            //check for input from inputs beyond on screen touch
            Vector3 _Extra_Input = MatchInputManager.instance.GetAllLeftInput();
            if (_Extra_Input != Vector3.zero) {
                // Stores keyboard input in cur_Dir; the value returned below does not use it.
                cur_Dir = _Extra_Input;
            }

            Vector3 _On_Screen_Input = UltimateJoystick.GetPosition("L_Joystick");

            // Maps the stick's 2D reading onto the ground plane: up (y = 1) becomes -X and right
            // (x = 1) becomes +Z, the same axes the keys use.
            _On_Screen_Input = new Vector3(-_On_Screen_Input.y, 0, _On_Screen_Input.x);
            _Dir = _On_Screen_Input;

            // Keys are added on top of the stick without normalizing, so W held with the stick
            // full up gives (-2, 0, 0).
            if (Input.GetKey(KeyCode.W)) {

                _Dir += new Vector3(-1, 0, 0);
            }
            if (Input.GetKey(KeyCode.S)) {
                _Dir += new Vector3(1, 0, 0);
            }
            if (Input.GetKey(KeyCode.A)) {
                _Dir += new Vector3(0, 0, -1);
            }
            if (Input.GetKey(KeyCode.D)) {
                _Dir += new Vector3(0, 0, 1);
            }

        // Unity's default control
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        // Any non-zero Unity axis replaces the combined stick and key value entirely.
        if (horizontal != 0 || vertical != 0)
            _Dir = new Vector3(-vertical, 0f, horizontal);

        // Not normalized, so its length can exceed 1.
        return _Dir;
    }
}
/*******************************************************
 *                  Input State Change                 *
 *******************************************************/
public class mMatchInputGeneral : mMatchInputInterface {

    private Vector3 move_Dir;
    private Vector3 prev_Dir;
    private Vector3 cur_Dir;
    private Vector3 stick_Dir;
    private Vector3 prev_Stick_Dir;
    private Vector3 cur_Stick_Dir;
    private Vector3 exit_Dir;

    bool PauseUpdate;

    float _Auto_Run_Check;

    public void UpdateInput() {

        // When PauseUpdate is true, no movement or button input is processed at all.
        if (PauseUpdate) {
            return;
        }

        // Movement is handled before the gamepad buttons each update.
        LeftStickInput();
        RightStickInput();
        
        //triggers for direct button inputs
        if (Input.GetKeyUp(KeyCode.JoystickButton0)) {
            // Gamepad button 0 is forwarded to the on-screen A button's EventTrigger, so pad and
            // touch run the same handlers; button 1 does the same for B.
            PointerEventData trigger1 = new PointerEventData(EventSystem.current);
            mMatchUI.instance._Button_A.gameObject.GetComponent<EventTrigger>().OnPointerUp(trigger1);
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton0)) {
            PointerEventData trigger2 = new PointerEventData(EventSystem.current);
            mMatchUI.instance._Button_A.gameObject.GetComponent<EventTrigger>().OnPointerDown(trigger2);
        }
        if (Input.GetKeyDown(KeyCode.JoystickButton1)) {
            PointerEventData trigger3 = new PointerEventData(EventSystem.current);
            mMatchUI.instance._Button_B.gameObject.GetComponent<EventTrigger>().OnPointerDown(trigger3);
        }
        if (Input.GetKeyUp(KeyCode.JoystickButton1)) {
            PointerEventData trigger4 = new PointerEventData(EventSystem.current);
            mMatchUI.instance._Button_B.gameObject.GetComponent<EventTrigger>().OnPointerUp(trigger4);
        }
    }

    public void LeftStickInput() {

        // Keeps last update's keyboard direction in prev_Dir before cur_Dir is rebuilt from zero.
        prev_Dir = cur_Dir;
        cur_Dir = Vector3.zero;

        //look for keyboard direct input
        Vector3 _Extra_Dir = MatchInputManager.instance.GetAllLeftInput();
        if (_Extra_Dir != Vector3.zero) {
            cur_Dir = _Extra_Dir;
        }
        
        Vector3 _On_Screen_Dir = UltimateJoystick.GetPosition("L_Joystick");

        _On_Screen_Dir = new Vector3(-_On_Screen_Dir.y, 0, _On_Screen_Dir.x);
        move_Dir = _On_Screen_Dir;


        if (Input.GetKey(KeyCode.W)) {
            move_Dir += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.S)) {
            move_Dir += new Vector3(1, 0, 0);
        }
        if (Input.GetKey(KeyCode.A)) {
            move_Dir += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.D)) {
            move_Dir += new Vector3(0, 0, 1);
        }

        // Unity's default control
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        if (horizontal != 0 || vertical != 0)
            move_Dir = new Vector3(-vertical, 0f, horizontal);

        // Speed factor from the raw input length, capped at 1; a half-tilted stick gives 0.5, and
        // stick plus key gives 1.
        float v = move_Dir.magnitude / 1f;
        if (v > 1) {
            v = 1;
        }

        // v was taken before this scaling and the direction is normalized before Move, so the
        // camera value changes only the direction (a negative value reverses it) and not the
        // speed.
        move_Dir = move_Dir * MatchCamera.instance._Player_Offset;

        // Move gets a direction of length 3 plus the capped speed; nothing moves when no input
        // player is set.
        if (MatchController.instance.GetInputPlayer() != null) {
            MatchController.instance.GetInputPlayer().Move(move_Dir.normalized * 3, v);
        }

        //check for auto running
        if(move_Dir == Vector3.zero && MatchStateManager.instance.GetState() == MatchStateManager.Match_State.Playing) {
            // Counts consecutive idle updates while Playing: counts 1, 2, 3, and the third sets
            // auto-run. After that the counter stops rising until input returns.
            if (MatchInputManager.instance.isPlayerAutoRun == false) {
                _Auto_Run_Check++;
                if(_Auto_Run_Check > 2) {
                    MatchInputManager.instance.isPlayerAutoRun = true;
                }
            }
        }
        else {
            // Any movement, or any match state other than Playing, clears the flag and restarts
            // the count.
            MatchInputManager.instance.isPlayerAutoRun = false;
            _Auto_Run_Check = 0;
        }
    }
    public void RightStickInput() {

    }

    public void EnterState() {

    }
    public void ExitState() {

    }
}
/*******************************************************
 *                  Input State Change                 *
 *******************************************************/
public class mMatchInputTargetPractice : mMatchInputInterface {

    private Vector3 move_Dir;
    private Vector3 prev_Dir;
    private Vector3 cur_Dir;
    private Vector3 stick_Dir;
    private Vector3 prev_Stick_Dir;
    private Vector3 cur_Stick_Dir;
    private Vector3 exit_Dir;

    public void UpdateInput() {

        LeftStickInput();
        RightStickInput();
    }

    /// <summary>
    /// Builds move_Dir the same way as GetLeftInput. It neither caps the length nor calls Move, so
    /// no player is moved from here.
    /// </summary>
    public void LeftStickInput() {

        prev_Dir = cur_Dir;
        cur_Dir = Vector3.zero;

        //check for input from inputs beyond on screen touch
        Vector3 _Extra_Input = MatchInputManager.instance.GetAllLeftInput();
        if (_Extra_Input != Vector3.zero) {
            cur_Dir = _Extra_Input;
        }

        Vector3 _On_Screen_Input = UltimateJoystick.GetPosition("L_Joystick");

        _On_Screen_Input = new Vector3(-_On_Screen_Input.y, 0, _On_Screen_Input.x);
        move_Dir = _On_Screen_Input;

        if (Input.GetKey(KeyCode.W)) {

            move_Dir += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.S)) {
            move_Dir += new Vector3(1, 0, 0);
        }
        if (Input.GetKey(KeyCode.A)) {
            move_Dir += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.D)) {
            move_Dir += new Vector3(0, 0, 1);
        }
    }
    public void RightStickInput() {

    }

    public void EnterState() {

    }
    public void ExitState() {

    }
}

/*******************************************************
 *                  Input State Change                 *
 *******************************************************/
public class mMatchInputTrainingPassing : mMatchInputInterface {

    private Vector3 move_Dir;
    private Vector3 prev_Dir;
    private Vector3 cur_Dir;
    private Vector3 stick_Dir;
    private Vector3 prev_Stick_Dir;
    private Vector3 cur_Stick_Dir;
    private Vector3 exit_Dir;

    public void UpdateInput() {

        LeftStickInput();
        RightStickInput();
    }

    public void LeftStickInput() {

        prev_Dir = cur_Dir;
        cur_Dir = Vector3.zero;

        //check for input from inputs beyond on screen touch
        Vector3 _Extra_Input = MatchInputManager.instance.GetAllLeftInput();
        if (_Extra_Input != Vector3.zero) {
            cur_Dir = _Extra_Input;
        }

        Vector3 _On_Screen_Input = UltimateJoystick.GetPosition("L_Joystick");

        _On_Screen_Input = new Vector3(-_On_Screen_Input.y, 0, _On_Screen_Input.x);
        move_Dir = _On_Screen_Input;

        if (Input.GetKey(KeyCode.W)) {

            move_Dir += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.S)) {
            move_Dir += new Vector3(1, 0, 0);
        }
        if (Input.GetKey(KeyCode.A)) {
            move_Dir += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.D)) {
            move_Dir += new Vector3(0, 0, 1);
        }

        // v is the uncapped length here, so stick plus key can give up to about 2. The direction
        // is passed without normalizing, and no null check is made on the input player.
        float v = move_Dir.magnitude / 1f;
        MatchController.instance.GetInputPlayer().Move(move_Dir, v);
    }

    public void RightStickInput() {

        // Keeps last update's pass-stick direction before it is rebuilt.
        prev_Stick_Dir = cur_Stick_Dir;
        cur_Stick_Dir = Vector3.zero;

        //right on screen stick sets the pass direction
        Vector3 _On_Screen_Stick = UltimateJoystick.GetPosition("R_Joystick");

        // The right stick uses the same pitch remap as the left stick (up to -X, right to +Z).
        _On_Screen_Stick = new Vector3(-_On_Screen_Stick.y, 0, _On_Screen_Stick.x);
        // Overwrites the left stick's move_Dir, so the pass below uses the right stick's
        // direction.
        move_Dir = _On_Screen_Stick;
        stick_Dir = _On_Screen_Stick;

        // The player's stick display follows the right stick every update, whether or not a pass
        // happens.
        MatchController.instance.GetInputPlayer().GetStick().UpdateStick(stick_Dir);

        // A pass needs the right stick released within 60% of its half size (half size 100 allows
        // a distance up to 60). It also needs a right press or the P key pressed this frame, and
        // the input player must own the ball.
        if (mUIInputController.instance.GetRightReleaseDistanceFromCenter() <= mUIInputController.instance.GetRightStickHalfSize() * 0.6f) {
            if (mUIInputController.instance.isRightPressed() || Input.GetKeyDown(KeyCode.P)) {
                if (mBall.instance != null && MatchController.instance.GetInputPlayer() == mBall.instance.owner) {
                    MatchController.instance.GetInputPlayer().event_Manager.PassBall(move_Dir);
                }
            }
        }
    }

    public void EnterState() {

    }
    public void ExitState() {

    }
}
/*******************************************************
 *                  Input State Change                 *
 *******************************************************/
public class mMatchInputTrainingShooting : mMatchInputInterface {

    private Vector3 move_Dir;
    private Vector3 prev_Dir;
    private Vector3 cur_Dir;
    private Vector3 stick_Dir;
    private Vector3 prev_Stick_Dir;
    private Vector3 cur_Stick_Dir;
    private Vector3 exit_Dir;

    public void UpdateInput() {

        LeftStickInput();
        RightStickInput();
    }

    /// <summary>
    /// Same direction building as target practice; the direction stays in move_Dir and no player is
    /// moved here.
    /// </summary>
    public void LeftStickInput() {

        prev_Dir = cur_Dir;
        cur_Dir = Vector3.zero;

        //check for input from inputs beyond on screen touch
        Vector3 _Extra_Input = MatchInputManager.instance.GetAllLeftInput();
        if (_Extra_Input != Vector3.zero) {
            cur_Dir = _Extra_Input;
        }

        Vector3 _On_Screen_Input = UltimateJoystick.GetPosition("L_Joystick");

        _On_Screen_Input = new Vector3(-_On_Screen_Input.y, 0, _On_Screen_Input.x);
        move_Dir = _On_Screen_Input;

        if (Input.GetKey(KeyCode.W)) {

            move_Dir += new Vector3(-1, 0, 0);
        }
        if (Input.GetKey(KeyCode.S)) {
            move_Dir += new Vector3(1, 0, 0);
        }
        if (Input.GetKey(KeyCode.A)) {
            move_Dir += new Vector3(0, 0, -1);
        }
        if (Input.GetKey(KeyCode.D)) {
            move_Dir += new Vector3(0, 0, 1);
        }
    }

    /// <summary>
    /// The shooting strategy does nothing with the right stick.
    /// </summary>
    public void RightStickInput() {}

    public void EnterState() {}
    public void ExitState() {}
}
