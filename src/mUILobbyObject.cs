/*
 * Holds one room's labels and data, and asks the connection manager to join that room when
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class mUILobbyObject : MonoBehaviour
{
    public Text _Game_Name, _Ping, _Player_Count, _Rating;

    public RoomInfo _Room_Data;

    public void OnClick()
    {
        mConnectionManager.instance.JoinRoom(_Room_Data);
    }
}
