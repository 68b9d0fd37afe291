/*
 * Holds one player's state as enum fields covering travel, turning, ball handling, goalie play,
 * face-offs, falling and checking, along with timing values, and gives them starting values in
 * Awake. GameplaySimulation and KeyboardControl read and write these fields directly; the class
 * itself only advances currentLocalTimeSlice each frame.
 */
using UnityEngine;
using MoreMountains.Tools;
using MyBox;

public class PlayerBehaviour : MonoBehaviour
{
    // states
    public PrimaryState primaryState;
    public TravelTypeState travelTypeState;
    public HumanOrNPC humanOrNPC;
    public TurnTypeState turnTypeState;
    public OffenseOnBall offenseOnBall;
    public OffenseOffBall offenseOffBall;
    public SwitchingHands switchingHands;
    public ShotCradling shotCradling;
    public Shooting shooting;
    public GoalieMove goalieMove;
    public GoalieType goalieType;
    public PassCradling passCradling;
    public Passing passing;
    public Handed handed;
    public LeanDirection leanDirection;
    public Catching catching;
    public GroundBalling groundBalling;
    public FaceOff faceOff;
    public Falling falling;
    public Checking checking;
    public PassivePosition passivePosition;
    public CheckType checkType;
    public Goalie goalie;
    public Pushback pushback;
    public DodgeState dodgeState;



    // below are control variables 
    public float currentLocalTimeSlice;
    public bool cycleTick;
    public float[] sequencer;
    public bool[] sequencerTicks;
    public float defaultTransitionDuration;
    public float nextTransitionDuration;

    /// <summary>
    /// Init runs in Awake, so the states are set before any script's Start reads them.
    /// </summary>
    void Awake()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {
        // Accumulates frame time in seconds; nothing in this class resets it.
        currentLocalTimeSlice = currentLocalTimeSlice + Time.deltaTime;
    }

    /// <summary>
    /// pushback and dodgeState are not assigned here and keep whatever value they already hold.
    /// humanOrNPC starts as Human, but GameplaySimulation rewrites it every frame.
    /// </summary>
    void Init()
    {
        humanOrNPC = HumanOrNPC.Human;
        primaryState = PrimaryState.Travel;
        travelTypeState = TravelTypeState.Idle;
        turnTypeState = TurnTypeState.NotTurning;
        offenseOnBall = OffenseOnBall.Inactive;
        offenseOffBall = OffenseOffBall.Inactive;
        switchingHands = SwitchingHands.NotSwitching;
        shotCradling = ShotCradling.NotShotCradling;
        shooting = Shooting.NotShooting;
        passCradling = PassCradling.NotPassCradling;
        passing = Passing.NotPassing;
        handed = Handed.Right;
        leanDirection = LeanDirection.Default;
        catching = Catching.NotCatching;
        groundBalling = GroundBalling.NotGroundBalling;
        goalieMove = GoalieMove.Inactive;
        faceOff = FaceOff.Inactive;
        falling = Falling.Inactive;
        checking = Checking.Inactive;
        passivePosition = PassivePosition.Inactive;
        goalieType = GoalieType.StickSideHip;
        checkType = CheckType.Crosse;
        goalie = Goalie.Inactive;
        // Transitions default to 0.5 seconds, and the next transition starts at that default.
        defaultTransitionDuration = 0.5f;
        nextTransitionDuration = defaultTransitionDuration;

        InitialiseSequencer();

    }




    /// <summary>
    /// Creates a single time slot at 0.0 with one matching tick flag set to false.
    /// </summary>
    void InitialiseSequencer() //this can be used to set actions into motion at certain times or to have repeated actions
    {
        sequencer = new float[1];
        sequencer[0] = 0.0f;

        sequencerTicks = new bool[1];
        sequencerTicks[0] = false;

    }

    void ExtractInfoFromGeometry()
    {

    }


}
