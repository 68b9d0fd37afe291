/*
 * Wraps the Photon (PUN) connection for a two-player match. It connects to one fixed region, joins
 * the default lobby, creates or joins rooms, and reacts to PUN callbacks such as OnJoinedRoom,
 * which PUN invokes by method name. Two room custom properties hold each side's ready flag as 0 or
 * 1. CreateGame seeds both flags, and ResetReady and ClickReadyButton overwrite only the local
 * side's flag, chosen by the GameController player ID, where 0 means master. The lag pause freezes
 * Time.timeScale locally and sends an RPC through the ball's network view; isPausedForLag stops
 * repeated pause or unpause calls from sending duplicate RPCs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using ExitGames.Client.Photon;
public class mConnectionManager : MonoBehaviour {

    public static mConnectionManager instance;

    private bool isPausedForLag;
    private bool isPlayerReady;

	/// <summary>
	/// PUN treats this string as the game version, so clients are only matched with others using
	/// the same value.
	/// </summary>
	public string versionName = "0.1";
    /// <summary>
    /// These are room property keys; each value is 0 for not ready and 1 for ready.
    /// </summary>
    public static string MASTER_READY = "ISMASTERREADY";
    public static string CLIENT_READY = "ISCLIENTREADY";

    private void Awake()
    {
        // Only the first instance to wake claims the static reference; later copies are never
        // assigned to it.
        if (instance == null)
        {
            instance = this;
        }
    }

    public void connectToPhoton()
    {
        // The region is fixed to US West, whatever the player's location.
        PhotonNetwork.ConnectToRegion(CloudRegionCode.usw, versionName);
        Debug.Log("Connecting to photon...");

        //Build version specific UI
        if (mUIMultiplayer.instance != null)
        {
            mUIMultiplayer.instance.StartConnectionUI();
        }

        // Twenty outgoing messages per second, with serialization ten times per second, so
        // mNetworkBall.OnPhotonSerializeView writes roughly every 0.1 s.
        PhotonNetwork.sendRate = 20;
        PhotonNetwork.sendRateOnSerialize = 10;
    }

    void OnConnectedToMaster()
    {
        // Joining the lobby is what lets the room list (RoomInfo) reach JoinRoom.
        PhotonNetwork.JoinLobby(TypedLobby.Default);

        if (mUIMultiplayer.instance != null)
        {
            mUIMultiplayer.instance._Quick_Connect_Button.SetActive(false);
            mUIMultiplayer.instance._Friends_Button.SetActive(true);
            mUIMultiplayer.instance.EndConnectionUI(true);
        }
    }

    void OnJoinedLobby()
    {
        Debug.Log("On Joined Lobby");
    }

    void OnDisconnectedFromPhoton()
    {
        Debug.Log("Disconnected from Photon");
    }

    void OnFailedToConnectToPhoton()
    {
        Debug.Log("Failed to connect to Photon");
    }

    public void UpdateFriendsList()
    {
    }

    public void CreateGame(string _Room_Name)
    {
        Debug.Log("Connecting to room " + _Room_Name + "...");

        RoomOptions options = new RoomOptions();
        // Both ready keys are created at 0 with the room, so they exist before either side
        // toggles.
        options.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable();
        options.CustomRoomProperties.Add(MASTER_READY, 0);
        options.CustomRoomProperties.Add(CLIENT_READY, 0);
        PhotonNetwork.CreateRoom(_Room_Name, options, null);

        mUIMultiplayer.instance._Game_Name_Text.text = "REE";
    }

    public void JoinRoom(RoomInfo _Info)
    {
        PhotonNetwork.JoinRoom(_Info.Name);
        Debug.Log("Trying to join " + _Info.Name + "...");

        // The joining side becomes player 1, and the creator keeps ID 0, which this class treats
        // as master.
        GameController.instance.SetPlayerID(1);
    }

    void OnJoinedRoom()
    {
        // Incoming Photon messages are held, not dispatched, until isMessageQueueRunning is set
        // true again, so nothing reaches the match while it is being started.
        PhotonNetwork.isMessageQueueRunning = false;

        Debug.Log("Connected to Room");

        GameController.instance.StartMultiplayerMatch();
    }

    void OnPhotonPlayerConnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("Player " + otherPlayer.NickName + " has joined!");
    }

    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        Debug.Log("Player " + otherPlayer.NickName + " has Left! " + mBall.instance.owner + " ! ");
        // When the other peer leaves, the ball is released only if its holder's team ID differs
        // from the local player ID, which means the departed side held it.
        if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer()._Team.GetID() != GameController.instance.GetPlayerID())
        {
            mBall.instance.ReleaseBall();
            mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Recently_Free);
        }

        // The team that is cleared is the departed player's side, chosen by the local ID.
        if (GameController.instance.GetPlayerID() == 0)
        {
            GameController.instance.active_Interface.ClearVisitorTeam(); //Clear other team i.e the client
        }
        else
        {
            GameController.instance.active_Interface.ClearLocalTeam();
        }
    }

    public void Disconnect()
    {
        //handle ball release
        if (mBall.instance.owner != null && mBall.instance.owner.GetPlayer()._Team.GetID() == GameController.instance.GetPlayerID())
        {
            mBall.instance.ReleaseBall();
            mBallStateManager.instance.SetState(mBallStateManager.Ball_State.Recently_Free);
        }

        PhotonNetwork.LeaveRoom(true);
    }

    void OnLeftRoom()
    {
        Debug.Log("Disconnecting. Autocleanup: " + PhotonNetwork.autoCleanUpPlayerObjects);
        // The ID goes back to 0, so the next CreateGame starts this peer as master.
        GameController.instance.SetPlayerID(0);
        MatchController.instance.ReturnToMainMenu();
    }

    void PauseForLag()
    {
        // The flag makes a second call a no-op until UnpauseForLag clears it.
        if (isPausedForLag) return;
        else isPausedForLag = true;

        // Remote peers are told through an RPC on the ball's view, and then the local game is
        // frozen.
        mBall.instance.network_View.RPC("PauseForDisconnect", PhotonTargets.Others);
        ActivatePauseForLag();
    }

    /// <summary>
    /// Activates pausing process
    /// </summary>
    public void ActivatePauseForLag()
    {
        if (mMatchUI.instance != null)
            mMatchUI.instance._Connection_Interupted.SetActive(true);

        // A time scale of 0 halts scaled time, so Time.time and physics stop until
        // ActivateUnpauseForLag restores 1.
        Time.timeScale = 0.0f;
    }

    void UnpauseForLag()
    {
        if (!isPausedForLag) return;
        else isPausedForLag = false;

        mBall.instance.network_View.RPC("UnpauseForDisconnect", PhotonTargets.Others);
        ActivateUnpauseForLag();
    }

    /// <summary>
    /// Activates unpausing process.
    /// </summary>
    public void ActivateUnpauseForLag()
    {
        if (mMatchUI.instance != null)
            mMatchUI.instance._Connection_Interupted.SetActive(false);

        Time.timeScale = 1.0f;
    }

    public void ResetReady()
    {
        if (GameController.instance.GetPlayerID() == 0) //you're master
        {
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            hash.Add(MASTER_READY, 0);
            PhotonNetwork.room.SetCustomProperties(hash);
        }
        else
        {
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            hash.Add(CLIENT_READY, 0);
            PhotonNetwork.room.SetCustomProperties(hash);
        }
        // The local toggle is cleared as well, so the next ClickReadyButton press marks this side
        // ready.
        isPlayerReady = false;
    }

    public void ClickReadyButton()
    {
        // The button text shows what the next press will do: "Ready" while unready, "Unready"
        // while ready.
        if (isPlayerReady)
        {
            isPlayerReady = false;

            //set text
            mMatchUI.instance._Multiplayer_Ready_Text.text = "Ready";

            if (GameController.instance.GetPlayerID() == 0) //you're master
            {
                ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
                hash.Add(MASTER_READY, 0);
                PhotonNetwork.room.SetCustomProperties(hash);
            }
            else
            {
                ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
                hash.Add(CLIENT_READY, 0);
                PhotonNetwork.room.SetCustomProperties(hash);
            }
        }
        else
        {
            isPlayerReady = true;

            //set text
            mMatchUI.instance._Multiplayer_Ready_Text.text = "Unready";

            if (GameController.instance.GetPlayerID() == 0) //you're master
            {
                ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
                hash.Add(MASTER_READY, 1);
                PhotonNetwork.room.SetCustomProperties(hash);
            }
            else
            {
                ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
                hash.Add(CLIENT_READY, 1);
                PhotonNetwork.room.SetCustomProperties(hash);
            }
        }
    }
}
