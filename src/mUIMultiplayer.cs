/*
 * Runs the multiplayer lobby screen. Open lists rooms at once when Photon is connected; otherwise
 * it starts a connection and records that the list is still owed. StartConnectionUI and
 * EndConnectionUI drive a status popup, and two seconds after EndConnectionUI, Update hides it and
 * builds the room buttons if Open was waiting. Close hides the screen and destroys those buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Experimental;

public class mUIMultiplayer : MonoBehaviour
{
    public static mUIMultiplayer instance;

    public GameObject _Container, _Game_Container, _Lobby_Prefab, _Quick_Connect_Button, _Friends_Button, _Network_Status_Popup;

    public InputField _Game_Name_Text;
    public Text _Network_Status_Text;

    /// <summary>
    /// isWindowShowing is set by StartConnectionUI and isWindowDone by EndConnectionUI; Update acts
    /// only when both are true, and windowDoneTimer holds the Time.time of the latter call.
    /// </summary>
    private bool isWindowDone, isWindowShowing;
    private float windowDoneTimer;

    private string[] nameComponent1 = new string[] { "All", "Top", "Bad", "Come on", "High Ping", "New" };
    private string[] nameComponent2 = new string[] { "players", "scrimage", "ranked", "undefeated", "ringer" };
    private string[] nameComponent3 = new string[] { "welcome", "try it", "lets go", "don't bother" };

    private List<mUILobbyObject> _Lobby_Buttons = new List<mUILobbyObject>();

    // Testing variables. 
    private bool isWaitingForConnection;

    private void Awake()
    {
        instance = this;
        _Quick_Connect_Button.SetActive(true);
        _Friends_Button.SetActive(false);
        isWindowDone = false;
        isWindowShowing = false;
    }

    public void Open()
    {
        _Container.SetActive(true);
        MainMenuController.instance._Control_Button.onClick.RemoveAllListeners();
        MainMenuController.instance._Control_Button.onClick.AddListener(() => mMenuTransitions.instance.MultiplayerToMainMenu());

        if (PhotonNetwork.connected)
        {
            // Connected. 
            BuildLobbyList();
        }
        else
        {
            // Not Connected. 
            isWaitingForConnection = true;
            // The flag is set first so that Update builds the list once the status popup closes.
            instance.ConnectToNetwork();
        }

        _Game_Name_Text.text = GameController.instance._Team_Data._Display_Name + "'s Lobby";


    }

    public void Update()
    {
        if (isWindowShowing && isWindowDone)
        {
            // The popup stays up two seconds after EndConnectionUI; ending at time 10.0 hides it
            // on the first frame after 12.0.
            if (Time.time - windowDoneTimer > 2f)
            {
                // Close window for itself. 
                _Network_Status_Popup.SetActive(false);
                isWindowShowing = isWindowDone = false;

                // If waiting for connection. 
                if (isWaitingForConnection)
                {
                    isWaitingForConnection = false;
                    BuildLobbyList();
                }
            }
        }
    }

    public void ConnectToNetwork()
    {
        mConnectionManager.instance.connectToPhoton();
    }

    public void StartConnectionUI()
    {
        _Network_Status_Popup.SetActive(true);
        _Network_Status_Text.text = "Connecting...";
        isWindowShowing = true;
    }

    /// <summary>
    /// Only success changes the text; otherwise the popup keeps "Connecting..." but is still timed
    /// out by Update, which then builds the list if a connection was awaited.
    /// </summary>
    public void EndConnectionUI(bool _Success)
    {
        if (_Success)
        {
            _Network_Status_Text.text = "Connected!";
        }
        else
        {
        }
        windowDoneTimer = Time.time;
        isWindowDone = true;
    }

    private void BuildLobbyList()
    {
        // Appends one button per room Photon currently reports, parented under _Game_Container;
        // indexing by i relies on ClearLobbyList having emptied the list first.
        RoomInfo[] _Rooms = PhotonNetwork.GetRoomList();
        for (int i = 0; i < _Rooms.Length; i++)
        {
            // Create a new button. 
            GameObject _Temp_Button = Instantiate(_Lobby_Prefab);
            _Lobby_Buttons.Add(_Temp_Button.GetComponent<mUILobbyObject>());
            _Temp_Button.transform.SetParent(_Game_Container.transform);
            _Lobby_Buttons[i].transform.localScale = Vector3.one;
            // The ping shown is the client's own round-trip time, the same for every room.
            _Lobby_Buttons[i]._Game_Name.text = _Rooms[i].Name + " PING: " + PhotonNetwork.networkingPeer.RoundTripTime;
            _Lobby_Buttons[i]._Player_Count.text = _Rooms[i].PlayerCount.ToString() + " / " + _Rooms[i].MaxPlayers.ToString();

            // This RoomInfo is what mUILobbyObject.OnClick passes to JoinRoom.
            _Lobby_Buttons[i]._Room_Data = _Rooms[i];
        }
    }

    public void Close()
    {
        _Container.SetActive(false);
        ClearLobbyList();

    }
    
    private void ClearLobbyList()
    {
        for (int i = 0; i < _Lobby_Buttons.Count; i++){
            Destroy(_Lobby_Buttons[i].gameObject);
        }
        _Lobby_Buttons.Clear();
    }

    public void CreateNewGame()
    {
        // The typed text, which Open prefills as the team display name plus "'s Lobby", becomes
        // the new room's name.
        mConnectionManager.instance.CreateGame(_Game_Name_Text.text);
    }
}
