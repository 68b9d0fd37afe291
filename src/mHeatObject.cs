/*
 * Wraps one mPlayer for the heat map's agent list.
 */
using UnityEngine;

public class mHeatObject {
    public mPlayer _Player;

    public mHeatObject (mPlayer n_Player) {
        _Player = n_Player;
    }
}
