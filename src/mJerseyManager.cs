/*
 * Shows a player's jersey number by turning on either the single-digit front renderer or the left
 * and right renderers. Each digit gets a new material copied from a template, with the digit
 * written into a shader float.
 */
using UnityEngine;

public class mJerseyManager : MonoBehaviour
{
    /*--------------------------------------------------------------------------
     This script is used to set jersey number materials on players
    ----------------------------------------------------------------------------*/
    public static mJerseyManager instance;

    //---------------Vars---------------------------------
    public Material _Template_Single;
    public Material _Template_Double;
    /// <summary>
    /// When false, SetJersey does nothing, but SetFrontNumber ignores this flag.
    /// </summary>
    public bool enableJerseys;

    //---------------Methods---------------------------------
    void Awake()
    {
        instance = this;
    }

    public void SetJersey(mPlayerControl _player, int number)
    {

        // Each call creates new Material instances; earlier ones are only replaced on the
        // renderer.
        if (enableJerseys == false) return;

        // Any value below 10, including a negative one, goes to the single renderer.
        if (number < 10)
        {
            _player._Front_Number.gameObject.SetActive(true);
            _player._Front_Number_Left.gameObject.SetActive(false);
            _player._Front_Number_Right.gameObject.SetActive(false);

            _player._Front_Number.material = GetSingleMaterial(number);
        }

        else
        {
            _player._Front_Number.gameObject.SetActive(false);
            _player._Front_Number_Left.gameObject.SetActive(true);
            _player._Front_Number_Right.gameObject.SetActive(true);

            // For example, 23 gives rightNumber 3 and leftNumber (23 - 3) / 10 = 2.
            int rightNumber = number % 10;
            int leftNumber = (number - rightNumber) / 10;
            _player._Front_Number_Left.material = GetDoubleMaterial(leftNumber);
            _player._Front_Number_Right.material = GetDoubleMaterial(rightNumber);
        }
    }
    //----------------material setter methods---------------------
    public void SetFrontNumber(int num, mPlayerControl _Player)
    {
        // Clears every number renderer first, then turns on only the ones needed.
        _Player.TurnOffAllNumbers();
        if (num > 9)
        {
            // Integer division and modulo split the value. For example, 47 gives a left digit of 4
            // and a right digit of 7.
            int left = num / 10;
            Material _Left_Static = new Material(_Template_Double);
            _Left_Static.SetFloat("_Number1fornonumber", (float)left);

            int right = num % 10;
            Material _Right_Static = new Material(_Template_Double);
            _Right_Static.SetFloat("_Number1fornonumber", (float)right);

            _Player._Front_Number_Left.material = _Left_Static;
            _Player._Front_Number_Left.gameObject.SetActive(true);
            _Player._Front_Number_Right.material = _Right_Static;
            _Player._Front_Number_Right.gameObject.SetActive(true);
        }
        else
        {
            // This branch builds its material from the double-digit template and sets it on the
            // single front renderer.
            Material _Left_Static = new Material(_Template_Double);
            _Left_Static.SetFloat("_Number1fornonumber", (float)num);
            _Player._Front_Number.material = _Left_Static;
            _Player._Front_Number.gameObject.SetActive(true);
        }
    }

    //----------------material getters methods---------------------
    public Material GetSingleMaterial(int num)
    {
        // Copies the template so that each player's digit can differ without changing the shared
        // asset.
        Material _Left_ = new Material(_Template_Single);
        _Left_.SetFloat("_Number1NoNumber", (float)num);
        return _Left_;
    }

    public Material GetDoubleMaterial(int num)
    {
        Material _Left_ = new Material(_Template_Double);
        _Left_.SetFloat("_Number1NoNumber", (float)num);
        return _Left_;
    }
}
