/*
 * Shows an aiming marker at the opponent's net while a local team player holds the ball. Start
 * picks the net and the tilt from the local player ID. Each frame, Update places the marker at
 * that net's x with height and side from GetInput. Once possession is lost, Update hides the
 * marker unless the ball is in the Shooting state.
 */
using UnityEngine;

public class mUIShotRecticle : MonoBehaviour
{
    public static mUIShotRecticle instance;

    public GameObject _Recticle;
    private float _Net_X;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // ID 0 aims at the visitor net with a +125 degree tilt; any other ID aims at the local net
        // with -125.
        if(GameController.instance.GetPlayerID() == 0)
        {
            _Net_X = MatchController.instance.Visitor_Net.transform.position.x;
            _Recticle.transform.localEulerAngles = new Vector3(125f, 0f, 0f);
        }
        else
        {
            _Net_X = MatchController.instance.Local_Net.transform.position.x;
            _Recticle.transform.localEulerAngles = new Vector3(-125f, 0f, 0f);
        }
    }

    private void Update()
    {
        if (mBall.instance != null && mBall.instance.owner != null && mBall.instance.owner.GetPlayer()._Team.GetID() == GameController.instance.GetPlayerID())
        {
            // If it is not on, turn it on. 
            if (!_Recticle.activeSelf)
            {
                _Recticle.SetActive(true);

            }

            Vector3 _Direction = GetInput();

            // Input x is shifted up by 1.25 to give the height; joystick (0.5, -0.2) becomes input
            // (-0.2, 0, 0.5), placing the marker at height 1.05 and side 0.5 times the camera
            // offset.
            float _Forward_Value = _Direction.x + 1.25f;
            float _Left_Value = _Direction.z;

            _Recticle.transform.position = new Vector3(_Net_X, _Forward_Value, _Left_Value);

            
        }
        else
        {
            if (_Recticle.activeSelf)
            {
                if (mBallStateManager.instance != null)
                {
                    // The marker stays visible while the ball state is Shooting, even without a
                    // local owner.
                    if (mBallStateManager.instance.GetState() != mBallStateManager.Ball_State.Shooting)
                    {
                        _Recticle.SetActive(false);
                    }
                }
                else
                {
                    _Recticle.SetActive(false);
                }
            }
        }
    }

    private Vector3 GetInput()
    {
        
        Vector3 _Player_Input = UltimateJoystick.GetPosition("L_Joystick");

        // Joystick axes are swapped: stick y drives x (height) and stick x drives z (side).
        Vector3 _Input = new Vector3(_Player_Input.y, 0f, _Player_Input.x);
        Vector3 _Buffer_Vector = _Input;

        if(Input.GetKey(KeyCode.W))
        {
            _Buffer_Vector += new Vector3(-1f, 0f, 0f);
        }
        if (Input.GetKey(KeyCode.S))
        {
            _Buffer_Vector += new Vector3(1f, 0f, 0f);
        }
        if (Input.GetKey(KeyCode.A))
        {
            _Buffer_Vector += new Vector3(0f, 0f, -1f);
        }
        if (Input.GetKey(KeyCode.D))
        {
            _Buffer_Vector += new Vector3(0f, 0f, 1f);
        }


        float axis_Y = Input.GetAxis("Horizontal");
        float axis_X = Input.GetAxis("Vertical");

        // A nonzero Horizontal or Vertical axis replaces the joystick and key sum entirely instead
        // of adding to it.
        if(axis_Y != 0 || axis_X !=0 )
        {
            _Buffer_Vector = new Vector3(axis_X, 0f, axis_Y);
        }

        // Inverting the direction based off of the camera offset. 
        _Buffer_Vector = new Vector3(_Buffer_Vector.x, 0f, _Buffer_Vector.z * MatchCamera.instance._Player_Offset);


        // Only z has been scaled by MatchCamera's _Player_Offset, so the side follows the camera
        // offset while the height does not.
        return _Buffer_Vector;
    }
}
