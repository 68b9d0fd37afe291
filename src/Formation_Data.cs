/*
 * Holds one named formation as ten Transform slots (three defenders, three midfielders, three
 * attackers and a goalie) plus a mFormationManager.Position_Names value.
 */
using UnityEngine;

public class Formation_Data : MonoBehaviour {

    public string _Name;

    public Transform Defender_1;
    public Transform Defender_2;
    public Transform Defender_3;
    public Transform Midfielder_1;
    public Transform Midfielder_2;
    public Transform Midfielder_3;
    public Transform Attacker_1;
    public Transform Attacker_2;
    public Transform Attacker_3;
    public Transform Goalie;

    public mFormationManager.Position_Names _Player_Position;
}
