/*
 * Turns the left stick of the current human player into discrete input states and action calls.
 * Each frame it reads the stick direction and magnitude from sInputControl, then sorts them into a
 * quadrant and into horizontal and vertical hemispheres. It then checks for a hard cut and a
 * leaning turn by comparing the direction with last frame's, and finally stores the direction as
 * previousJoystickDirection. A detected hard cut calls PlayerControl.HardCut if GlobalControl
 * allows hard turns.
 */
using UnityEngine;

// the purpose of this script is to generate a call on the PlayerControl script such as HardCut() (based on left stick input)
// all input validation and checks are at this level
public class InputControl : MonoBehaviour
{
    public InputQuadrantLeftStick inputQuadrantLeftStick;
    public InputHemisphereHorizontalLeftStick inputHemisphereHorizontalLeftStick;
    public InputHemisphereVerticleLeftStick inputHemisphereVerticleLeftStick;
    public InputTurninglean inputTurningLean;
    public Vector2 previousJoystickDirection;
    public Vector2 newJoystickDirection;
    public float leftJoystickMagnitude;
    /// <summary>
    /// Init at Start replaces both thresholds with 0.01 and 0.03.
    /// </summary>
    public float deadzoneThreshold;
    public float leaningTurnThreshold;
    public GameObject inputControlledPlayer;
	// Start is called before the first frame update
	void Start()
    {
        Init();
        
    }

    void Init()
    {
        deadzoneThreshold = 0.01f;
        leaningTurnThreshold = 0.03f;
    }


    /// <summary>
    /// PreProcessing must come first, and CheckInputHemisphere must run before
    /// CheckInputForLeaning, which reads the vertical hemisphere. PostProcessing must come last so
    /// the checks still see last frame's direction.
    /// </summary>
    void Update()
    {
        PreProcessing();
        CheckInputQuadrant();
        CheckInputHemisphere();

        // making sure hard cutting is applied in regular intervals
        if (GlobalControl.instance.frameCount % 1 == 0)
        {
            // A divisor of 1 makes the frame test pass on every frame, so this check runs on each
            // Update.
            CheckInputForHardCut();
        }
        
        CheckInputForLeaning();
        PostProcessing();
    }


    /// <summary>
    /// Caches this frame's stick direction and magnitude. The controlled player is looked up again
    /// each frame, so a switch in GameplaySimulation takes effect without any extra call.
    /// </summary>
    void PreProcessing()
    {
        inputControlledPlayer = GameplaySimulation.instance.players[GameplaySimulation.instance.currentHumanPlayer];

        newJoystickDirection = sInputControl.instance.L_Stick_Dir;
        leftJoystickMagnitude = sInputControl.instance.L_Stick_Distance;
    }

    void PostProcessing()
    {
        previousJoystickDirection = newJoystickDirection;
    }



    void CheckInputQuadrant()
    {
        float newHorizontal = newJoystickDirection.x;
        float newVerticle = newJoystickDirection.y;

        // The deadzone is tested on the stick magnitude. A direction lying exactly on an axis,
        // such as x = 0 with y = 0.5, matches no branch and leaves the quadrant unchanged.
        if(leftJoystickMagnitude < deadzoneThreshold)
        {
            inputQuadrantLeftStick = InputQuadrantLeftStick.Neutral;
        }

        else if(newHorizontal>0 && newVerticle > 0)
        {
            inputQuadrantLeftStick = InputQuadrantLeftStick.UpperRight;
        }

        else if (newHorizontal > 0 && newVerticle < 0)
        {
            inputQuadrantLeftStick = InputQuadrantLeftStick.LowerRight;
        }

        else if (newHorizontal < 0 && newVerticle > 0)
        {
            inputQuadrantLeftStick = InputQuadrantLeftStick.UpperLeft;
        }

        else if (newHorizontal < 0 && newVerticle < 0)
        {
            inputQuadrantLeftStick = InputQuadrantLeftStick.LowerLeft;
        }
    }


    /// <summary>
    /// Zero components first fall to Left or Lower. The deadzone tests that follow then set an axis
    /// to Neutral when its component is under 0.01 in size; for example, x = 0.005 becomes Right
    /// and then Neutral.
    /// </summary>
    void CheckInputHemisphere()
    {
        if(newJoystickDirection.x > 0)
        {
            inputHemisphereHorizontalLeftStick = InputHemisphereHorizontalLeftStick.Right;
        }

        else
        {
            inputHemisphereHorizontalLeftStick = InputHemisphereHorizontalLeftStick.Left;
        }

        if (newJoystickDirection.y > 0)
        {
            inputHemisphereVerticleLeftStick = InputHemisphereVerticleLeftStick.Upper;
        }

        else
        {
            inputHemisphereVerticleLeftStick = InputHemisphereVerticleLeftStick.Lower;
        }

        //deadzone adjustments
        if(Mathf.Abs(newJoystickDirection.y) < deadzoneThreshold)
        {
            inputHemisphereVerticleLeftStick = InputHemisphereVerticleLeftStick.Neutral;
        }

        if (Mathf.Abs(newJoystickDirection.x) < deadzoneThreshold)
        {
            inputHemisphereHorizontalLeftStick = InputHemisphereHorizontalLeftStick.Neutral;
        }
    }



    // this is checking whether the fully extended stick has flipped to roughly the opposite direction

    void CheckInputForHardCut()
    {
        // Adding the two directions cancels any component that flipped sign. For example, previous
        // (1, 0) and new (-0.98, 0.05) give (0.02, 0.05), so both axes pass the 0.2 test.
        Vector2 combinedJoystickMagnitudes = new Vector2(previousJoystickDirection.x + newJoystickDirection.x, previousJoystickDirection.y + newJoystickDirection.y);

        float testDistance = 0.2f;

        bool stickIsFullyExtended = sInputControl.instance.L_Stick_Distance > 0.9f;

        bool newXisOpposite = Mathf.Abs(combinedJoystickMagnitudes.x) < testDistance;
        bool newYisOpposite = Mathf.Abs(combinedJoystickMagnitudes.y) < testDistance;




        // Requiring more than 0.2 on the new axis stops a stick that sits near zero in both frames
        // from counting as a flip.
        bool playersAreShuffling = sInputControl.instance.L_Stick_Dir.x > 0.2f || sInputControl.instance.L_Stick_Dir.x < -0.2f;

         bool playersAreBackPedalling = sInputControl.instance.L_Stick_Dir.y > 0.2f || sInputControl.instance.L_Stick_Dir.y < -0.2f;

        // In the example, with stick distance above 0.9 and new x at -0.98, the x test passes. The
        // log line prints even when GlobalControl blocks the HardCut call.
        if(stickIsFullyExtended)
        {
            if ((newXisOpposite && playersAreShuffling) || (newYisOpposite && playersAreBackPedalling))
            {
                Debug.Log("Hard Cut Input Detected");


                if (GlobalControl.instance.playersCanHardTurn)
                {
                    inputControlledPlayer.GetComponent<PlayerControl>().HardCut();
                }
            }
        }
    }



    void CheckInputForLeaning()
    {
        if (leftJoystickMagnitude < 0.05f)
        {
            inputTurningLean = InputTurninglean.Neutral;
            return; // early out - no input on left stick
        }

        // Previous x minus new x is positive when the stick moves left. Moving left gives Left in
        // the upper half and Right in the lower half, and moving right gives the reverse. For
        // example, previous x 0.50 and new x 0.45 in the upper half give 0.05, which is above
        // 0.03, so the lean is Left.
        Vector2 combinedJoystickMagnitudesCounterclockwise = new Vector2(previousJoystickDirection.x - newJoystickDirection.x, previousJoystickDirection.y - newJoystickDirection.y);
        if (inputHemisphereVerticleLeftStick == InputHemisphereVerticleLeftStick.Upper && combinedJoystickMagnitudesCounterclockwise.x > 0.0f)
        {
            float xPositivized = combinedJoystickMagnitudesCounterclockwise.x;

            // A change at or below the threshold keeps the previous lean instead of resetting it.
            if(xPositivized > leaningTurnThreshold)
            {
                inputTurningLean = InputTurninglean.Left;
            }
            
        }

        else if (inputHemisphereVerticleLeftStick == InputHemisphereVerticleLeftStick.Upper && combinedJoystickMagnitudesCounterclockwise.x < 0.0f)
        {
            float xPositivized = combinedJoystickMagnitudesCounterclockwise.x * -1.0f;

            if (xPositivized > leaningTurnThreshold)
            {
                inputTurningLean = InputTurninglean.Right;
            }

        }

        else if (inputHemisphereVerticleLeftStick == InputHemisphereVerticleLeftStick.Lower && combinedJoystickMagnitudesCounterclockwise.x > 0.0f)
        {
            float xPositivized = combinedJoystickMagnitudesCounterclockwise.x;

            if (xPositivized > leaningTurnThreshold)
            {
                inputTurningLean = InputTurninglean.Right;
            }

        }

        else if (inputHemisphereVerticleLeftStick == InputHemisphereVerticleLeftStick.Lower && combinedJoystickMagnitudesCounterclockwise.x < 0.0f)
        {
            float xPositivized = combinedJoystickMagnitudesCounterclockwise.x * -1.0f;

            if (xPositivized > leaningTurnThreshold)
            {
                inputTurningLean = InputTurninglean.Left;
            }

        }

        else
        {
            // Reached when the vertical hemisphere is Neutral or x did not change at all.
            inputTurningLean = InputTurninglean.Neutral;
        }




    }












}
