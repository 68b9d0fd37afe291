/*
 * Holds text fields for two numbers and two names.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUITournementBurb : MonoBehaviour
{
    public Text _Number_1;
    public Text _Number_2;

    public Text _Name_1;
    public Text _Name_2;
}
