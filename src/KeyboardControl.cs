/*
 * Reads keyboard keys each frame and turns them into flags and PlayerControl calls for the player
 * that GameplaySimulation marks as human. Held keys set the movement inputs, while single presses
 * set or toggle mode flags and fire one-off actions such as shooting, passing, catching, falling
 * and hard cuts. The last step calls exactly one locomotion trigger, chosen by priority, so a
 * locomotion call reaches PlayerControl every frame. The static instance set in Awake lets other
 * scripts read these flags.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class KeyboardControl : MonoBehaviour
{
    // inputs
    public bool inputShuffleLeft;
    public bool inputShuffleRight;
    public bool inputBackpedal;
    /// <summary>
    /// All three movement states are rewritten at the end of each GetKeyboardInput, so at most one
    /// of them is true at a time.
    /// </summary>
    public bool isShuffling;
    public bool isBackpedalling;
    public bool isStrafing;
    /// <summary>
    /// True only while LeftAlt is held; strafing outranks shuffling and backpedalling.
    /// </summary>
    public bool inputStrafeToggle;
    /// <summary>
    /// Toggled by C. TriggerPushBackEnd is called only on the press that clears it.
    /// </summary>
    public bool inputPushBack;
    /// <summary>
    /// Each face-off flag follows its own key, F2 or F3, so both can be set at once. Each press
    /// alternates between entering and exiting.
    /// </summary>
    public bool isFaceOffA;
    public bool isFaceOffB;
    public bool isLookLeft;
    public bool isLookRight;

    public bool isOffenseOnBall;
    public bool isOffenseOffBall;
    /// <summary>
    /// Set only by the K and L presses below.
    /// </summary>
    public bool isStickInLeftHand;
    public bool isGoalie;

    public static KeyboardControl instance;
    public GameObject keyboardControlledPlayer;
 
   


    public void SwitchToNewPlayer()
    {

    }



    void Awake()
    {
        instance = this;
    }
   


    void Start()
    {
        Init();
    }

    
    /// <summary>
    /// The player is resolved before input is read, so every trigger this frame goes to the current
    /// human player.
    /// </summary>
    void Update()
    {
        keyboardControlledPlayer = GameplaySimulation.instance.players[GameplaySimulation.instance.currentHumanPlayer]; // setting the controlled player
        GetKeyboardInput();
    }




    /// <summary>
    /// Clears the held-key and toggle inputs, but leaves the offense, face-off and hand flags at
    /// their field values.
    /// </summary>
    void Init()
    {
        inputBackpedal = false;
        inputShuffleLeft = false;
        inputShuffleRight = false;
        inputStrafeToggle = false;
        inputPushBack = false;
        isGoalie = false;
    }

    void GetKeyboardInput()
    {
        // Held-key inputs use GetKey and follow the key state every frame; the toggles below use
        // GetKeyDown and change once per press.
        if (Input.GetKey(KeyCode.S))
        {
            inputBackpedal = true;
        }
        else
        {
            inputBackpedal = false;
        }

        if (Input.GetKey(KeyCode.A))
        {
            inputShuffleLeft = true;
        }
        else
        {
            inputShuffleLeft = false;
        }

        if (Input.GetKey(KeyCode.D))
        {
            inputShuffleRight = true;
        }
        else
        {
            inputShuffleRight = false;
        }


        if (Input.GetKey(KeyCode.LeftAlt))
        {
            inputStrafeToggle = true;
        }
        else
        {
            inputStrafeToggle = false;
        }


        if (Input.GetKeyDown(KeyCode.P))
        {
            isOffenseOnBall = true;
     
        }


        if (Input.GetKeyDown(KeyCode.O))
        {
            isOffenseOnBall = false;
          
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            isOffenseOffBall = true;

        }

        if (Input.GetKeyDown(KeyCode.U))
        {
            isOffenseOffBall = false;

        }

        // The else-if makes one F8 press flip isGoalie only once; with two separate ifs, the same
        // press would set it and then clear it in the same frame.
        if (Input.GetKeyDown(KeyCode.F8) && isGoalie == false)
        {
            isGoalie = true;
        }

        else if (Input.GetKeyDown(KeyCode.F8) && isGoalie == true)
        {
            isGoalie = false;
        }


        // stick protections
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            // Keys 5 to 9 and 0 each write the same id to StickControl and pass it to
            // PlayerControl, so the stored id and the triggered change match.
            keyboardControlledPlayer.GetComponent<StickControl>().idStickProtection = 5;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStickProtectionChange(5);
        }


        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            keyboardControlledPlayer.GetComponent<StickControl>().idStickProtection = 6;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStickProtectionChange(6);
        }

        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            keyboardControlledPlayer.GetComponent<StickControl>().idStickProtection = 7;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStickProtectionChange(7);
        }

        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            keyboardControlledPlayer.GetComponent<StickControl>().idStickProtection = 8;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStickProtectionChange(8);
        }

        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            keyboardControlledPlayer.GetComponent<StickControl>().idStickProtection = 9;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStickProtectionChange(9);
        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            keyboardControlledPlayer.GetComponent<StickControl>().idStickProtection = 0;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStickProtectionChange(0);
        }


        // Manual hand switching runs only when the player's config turns automatic switching off.
        // K acts only for a right-handed player and L only for a left-handed one, so pressing the
        // key for the current hand does nothing.
        if (keyboardControlledPlayer.GetComponent<PlayerConfig>().automaticSwitchHands == false)
        {
            if (Input.GetKeyDown(KeyCode.K) && keyboardControlledPlayer.GetComponent<PlayerBehaviour>().handed == Handed.Right)
            {
                isStickInLeftHand = true;
                keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerSwitchHandsToLeft();
            }

            if (Input.GetKeyDown(KeyCode.L) && keyboardControlledPlayer.GetComponent<PlayerBehaviour>().handed == Handed.Left)
            {
                isStickInLeftHand = false;
                keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerSwitchHandsToRight();
            }
        }



        if (Input.GetKeyDown(KeyCode.E))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerShotCradle();
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerShoot("Shoot45");
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerShoot("Shoot90");
        }

        if (Input.GetKeyDown(KeyCode.V))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerGroundBall("GroundBall");
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerPassCradle();
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerPass("PassA");
        }

        if (Input.GetKeyDown(KeyCode.Y))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerCatch("CatchA");
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerCatch("CatchB");
        }

        // The first C press only sets the flag; the second clears it and ends the push back.
        if (Input.GetKeyDown(KeyCode.C) && inputPushBack == false)
        {
            inputPushBack = true;

        }

        else if (Input.GetKeyDown(KeyCode.C) && inputPushBack == true)
        {
            inputPushBack = false;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerPushBackEnd();
        }

        if (Input.GetKeyDown(KeyCode.F2))
        {
            if (isFaceOffA == false)
            {
                keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerFaceOff("FaceOffA");
                isFaceOffA = true;
            }

            else if (isFaceOffA == true)
            {
                keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerExitFaceOff();
                isFaceOffA = false;
            }
        }


        if (Input.GetKeyDown(KeyCode.F3))
        {
            if (isFaceOffB == false)
            {
                keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerFaceOff("FaceOffB");
                isFaceOffB = true;
            }

            else if (isFaceOffB == true)
            {
                keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerExitFaceOff();
                isFaceOffB = false;
            }
        }


        


        // The falling keys form one else-if chain, so when several are pressed in the same frame
        // only the first in the order F9, F10, F11, F12 fires.
        if (Input.GetKeyDown(KeyCode.F9))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerFalling("FallingFront");
        }

        else if (Input.GetKeyDown(KeyCode.F10))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerFalling("FallingBack");
        }


        else if (Input.GetKeyDown(KeyCode.F11))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerFalling("FallingLeft");
        }

        else if (Input.GetKeyDown(KeyCode.F12))
        {
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerFalling("FallingRight");
        }


        if (Input.GetKeyDown(KeyCode.LeftBracket))
        {

        }

        if (Input.GetKeyDown(KeyCode.RightBracket))
        {

        }


        if(Input.GetKeyDown(KeyCode.H))
        {
            // H calls HardCut directly, without the stick tests and the playersCanHardTurn check
            // that InputControl applies first.
            keyboardControlledPlayer.GetComponent<PlayerControl>().HardCut();
        }



        // Priority runs strafe, then shuffle (A or D), then backpedal (S), then forwards. For
        // example, holding LeftAlt and S together strafes, and with no movement key held
        // TriggerLocomotionForwards is called every frame.
        if (inputStrafeToggle)
        {
            isStrafing = true;
            isBackpedalling = false;
            isShuffling = false;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerStrafing();
        }
        else if (inputShuffleLeft || inputShuffleRight)
        { 
            isShuffling = true;
            isBackpedalling = false;
            isStrafing = false;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerShuffling();
        }

        else if (inputBackpedal)
        {
         
            isBackpedalling = true;
            isShuffling = false;
            isStrafing = false;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerBackpedal();
        }

        else
        {
            isShuffling = false;
            isBackpedalling = false;
            isStrafing = false;
            keyboardControlledPlayer.GetComponent<PlayerControl>().TriggerLocomotionForwards();
        }
    }




}
