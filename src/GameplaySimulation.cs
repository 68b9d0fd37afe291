/*
 * Tracks which of the editor-assigned players is human-controlled, and publishes itself through a
 * static instance set in Awake. Each frame, keys 1, 2 and 3 choose player index 0, 1 or 2. Each
 * player's PlayerBehaviour is then marked Human if its index matches currentHumanPlayer and NPC
 * otherwise. InputControl, KeyboardControl and sCamera read players and currentHumanPlayer to find
 * the controlled player.
 */
using UnityEngine;
using UnityEngine.UI;
using MyBox;

public class GameplaySimulation : MonoBehaviour
{
    const int numberOfPlayers = 3;
    public GameObject[] players; //set in editor
    public int currentHumanPlayer; // 0, 1 or 2
    public static GameplaySimulation instance;
    public bool inputStrafeToggle;
    public bool isShuffling;
    public bool isBackpedalling;

    public Vector3 testDirectionFromCode;






    private void Awake()
    {
        instance = this;
        currentHumanPlayer = 0;
    }


    private void SwitchToNPC(int playerNumber)
    {
       
    }

    private void SwitchToHuman(int playerNumber)
    {
       
    }





    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            currentHumanPlayer = 0;
        }

        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            currentHumanPlayer = 1;
        }

        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            currentHumanPlayer = 2;
        }

        UpdateSwitchControlToPlayer(currentHumanPlayer);
    }




    /// <summary>
    /// This runs every frame, so any humanOrNPC value set elsewhere is overwritten. If playerNumber
    /// is not below players.Length, the direct assignment is skipped, no index matches in the loop,
    /// and every player is marked NPC.
    /// </summary>
    private void UpdateSwitchControlToPlayer(int playerNumber)
    {
        if (playerNumber < players.Length)
        {
            players[playerNumber].GetComponent<PlayerBehaviour>().humanOrNPC = HumanOrNPC.Human;
        }

        for (int i = 0; i < players.Length; i++)
        {
            if (i == currentHumanPlayer)
            {
                SwitchToHuman(i);
                players[i].GetComponent<PlayerBehaviour>().humanOrNPC = HumanOrNPC.Human;
            }

            else
            {
                SwitchToNPC(i);
                players[i].GetComponent<PlayerBehaviour>().humanOrNPC = HumanOrNPC.NPC;
            }
        }
    }


    /// <summary>
    /// Returns testDirectionFromCode as it stands, whether it was set in the inspector or by other
    /// code.
    /// </summary>
    public Vector3 DirectionNPC()
    {
        return testDirectionFromCode;
    }



}
