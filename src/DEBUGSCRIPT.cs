/*
 * Holds inspector-assigned scene objects and three integer tuning values (default 50), reachable
 * through a static instance that each Awake overwrites, so the last component to wake wins.
 */
using UnityEngine;

public class DEBUGSCRIPT : MonoBehaviour {

    public static DEBUGSCRIPT instance;

    private void Awake()
    {
        instance = this;
    }

    public GameObject _Shot_Range_Object;
    public GameObject _Shot_Side_Penalty_Small_Object;
    public GameObject _Shot_Side_Penalty_Large_Object;
    public GameObject _Goalie_Side_Object;
    public GameObject _Goalie_Corner_Object;

    public int _PLAYER_SHOT_POWER = 50;
    public int _PLAYER_SHOT_ACCURACY = 50;
    public int _GOALIE_REACTIONS = 50;

}
