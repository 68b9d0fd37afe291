// Stand-in for Photon Unity Networking's PhotonPlayer, RoomInfo, Room, RoomOptions, TypedLobby and ExitGames' Hashtable (a game server/client, not rebuilt): offline, in-process.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's property table: reading a missing key gives null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }
}

public class PhotonPlayer
{
    public readonly int ID;
    public readonly bool IsLocal;
    public string NickName = "";
    public PhotonPlayer(int id, bool isLocal) { ID = id; IsLocal = isLocal; }
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true, IsOpen = true;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    public string Name { get; private set; }
    public byte MaxPlayers { get; set; }
    public bool IsOpen { get; set; }
    public bool IsVisible { get; set; }
    public int PlayerCount { get { return players.Count; } }
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; private set; }

    internal RoomInfo(string name, RoomOptions options)
    {
        Name = name; MaxPlayers = options.MaxPlayers; IsOpen = options.IsOpen; IsVisible = options.IsVisible;
        CustomProperties = new ExitGames.Client.Photon.Hashtable();
        if (options.CustomRoomProperties != null)
            foreach (KeyValuePair<object, object> kv in options.CustomRoomProperties) CustomProperties[kv.Key] = kv.Value;
    }
}

public class Room : RoomInfo
{
    internal Room(string name, RoomOptions options) : base(name, options) { }

    /// <summary>Merges the given properties into the room's (a null value removes the key), then tells every MonoBehaviour.</summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
    {
        if (propertiesToSet == null) return;
        foreach (KeyValuePair<object, object> kv in propertiesToSet)
            if (kv.Value == null) CustomProperties.Remove(kv.Key); else CustomProperties[kv.Key] = kv.Value;
        PhotonNetwork.Callback("OnPhotonCustomRoomPropertiesChanged", propertiesToSet);
    }
}
