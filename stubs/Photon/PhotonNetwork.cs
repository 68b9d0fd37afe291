// Stand-in for Photon Unity Networking's PhotonNetwork (a game server/client, not rebuilt): offline, in-process; rooms live in this process only.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum CloudRegionCode { usw }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

/// <summary>The connection to the server; in-process, so a round trip takes no time.</summary>
public class NetworkingPeer
{
    public int RoundTripTime { get { return 0; } }
}

/// <summary>Delivers what the "server" sends back (callbacks, RPCs via server) on the next frame, like PUN's PhotonHandler.</summary>
public class PhotonHandler : UnityEngine.MonoBehaviour
{
    void Update() { PhotonNetwork.Dispatch(); }
}

public static class PhotonNetwork
{
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static readonly PhotonPlayer player = new PhotonPlayer(1, true);
    public static int sendRate = 20, sendRateOnSerialize = 10;
    public static bool autoCleanUpPlayerObjects = true;
    public static bool isMessageQueueRunning = true;
    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static bool isMasterClient { get { return room != null; } }
    public static double time { get { return Time.time; } }

    static readonly List<Room> rooms = new List<Room>();
    static readonly Queue<Action> incoming = new Queue<Action>();
    static PhotonHandler handler;
    static int lastViewId;
    static bool insideLobby;

    /// <summary>Queues something the server sends back; it arrives on a later frame while the message queue runs.</summary>
    internal static void Receive(Action a)
    {
        incoming.Enqueue(a);
        if (handler == null)
        {
            GameObject go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
    }

    internal static void Callback(string method, params object[] args) { Receive(() => EngineLoop.SendToAll(method, args)); }

    internal static void Dispatch()
    {
        for (int n = incoming.Count; n > 0 && isMessageQueueRunning; n--) incoming.Dequeue()();
    }

    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        if (connected) { Debug.LogWarning("ConnectToRegion() failed. Client is already connected."); return false; }
        connected = true;
        Callback("OnConnectedToPhoton");
        Callback("OnConnectedToMaster");
        return true;
    }

    public static void Disconnect()
    {
        if (!connected) return;
        if (room != null) Leave();
        connected = insideLobby = false;
        Callback("OnDisconnectedFromPhoton");
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!connected || room != null) { Debug.LogError("JoinLobby() failed. Client must be connected to the master server."); return false; }
        insideLobby = true;
        Callback("OnJoinedLobby");
        Callback("OnReceivedRoomListUpdate");
        return true;
    }

    /// <summary>Rooms of this process that a lobby would list (visible and open), only while inside the lobby.</summary>
    public static RoomInfo[] GetRoomList()
    {
        if (!insideLobby) return new RoomInfo[0];
        return rooms.FindAll(r => r.IsVisible && r.IsOpen).ToArray();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || room != null) { Debug.LogError("CreateRoom() failed. Client must be connected to the master server."); return false; }
        if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
        if (rooms.Exists(r => r.Name == roomName))
        {
            Callback("OnPhotonCreateRoomFailed", (object)new object[] { (short)32766, "A game with the specified id already exist." });
            return true;
        }
        Room created = new Room(roomName, roomOptions ?? new RoomOptions());
        rooms.Add(created);
        Enter(created);
        Callback("OnCreatedRoom");
        Callback("OnJoinedRoom");
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!connected || room != null) { Debug.LogError("JoinRoom() failed. Client must be connected to the master server."); return false; }
        Room found = rooms.Find(r => r.Name == roomName);
        string error = found == null ? "Game does not exist" : !found.IsOpen ? "Game closed"
            : found.MaxPlayers > 0 && found.PlayerCount >= found.MaxPlayers ? "Game full" : null;
        if (error != null) { Callback("OnPhotonJoinRoomFailed", (object)new object[] { (short)32758, error }); return true; }
        Enter(found);
        Callback("OnJoinedRoom");
        return true;
    }

    static void Enter(Room r) { insideLobby = false; room = r; r.players.Add(player); }

    /// <summary>Leaves the room, then the client is back on the master server.</summary>
    public static bool LeaveRoom(bool becomeInactive = true)
    {
        if (room == null) { Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one."); return false; }
        Leave();
        Callback("OnConnectedToMaster");
        return true;
    }

    /// <summary>As the server answers a leave: PhotonNetwork.room stays until OnLeftRoom arrives; a room its last player leaves is gone.</summary>
    static void Leave()
    {
        Room left = room;
        Receive(() =>
        {
            left.players.Remove(player);
            if (left.PlayerCount == 0) rooms.Remove(left);
            if (room == left) room = null;
            EngineLoop.SendToAll("OnLeftRoom");
        });
    }

    /// <summary>Instantiates the prefab registered as Resources prefabName; its PhotonViews get new view IDs, owned by the local player.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (room == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) { Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder."); return null; }
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>())
        {
            view.viewID = player.ID * 1000 + (++lastViewId);
            view.owner = player;
        }
        return go;
    }

    public static void Destroy(GameObject targetGo)
    {
        if (targetGo != null) UnityEngine.Object.Destroy(targetGo);
    }
}
