// Stand-in for Photon Unity Networking's PhotonView, Photon.MonoBehaviour, PunRPC, PhotonMessageInfo and PhotonStream (a game server/client, not rebuilt): offline, in-process.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public readonly double timestamp;
    public readonly PhotonView photonView;
    public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view) { sender = player; this.timestamp = timestamp; photonView = view; }
}

/// <summary>The values OnPhotonSerializeView writes or reads, in order.</summary>
public class PhotonStream
{
    readonly Queue<object> data = new Queue<object>();
    public PhotonStream(bool write) { isWriting = write; }
    public bool isWriting { get; private set; }
    public bool isReading { get { return !isWriting; } }
    public void SendNext(object obj) { data.Enqueue(obj); }
    public object ReceiveNext() { return data.Dequeue(); }
}

/// <summary>
/// Network identity of a GameObject. RPCs reach this client only: All (and buffered) run here at once, via-server ones
/// on the next frame while the message queue runs, MasterClient here when this client is master; Others reach no one.
/// </summary>
public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    public PhotonPlayer owner;
    public bool isMine { get { return owner == null || owner.IsLocal; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (parameters == null) parameters = new object[0];
        double sent = PhotonNetwork.time;
        switch (target)
        {
            case PhotonTargets.All: case PhotonTargets.AllBuffered: Execute(methodName, parameters, sent); break;
            case PhotonTargets.MasterClient: if (PhotonNetwork.isMasterClient) Execute(methodName, parameters, sent); break;
            case PhotonTargets.AllViaServer: case PhotonTargets.AllBufferedViaServer:
                PhotonNetwork.Receive(() => { if (this != null) Execute(methodName, parameters, sent); }); break;
            default: break; // Others, OthersBuffered: no other client is connected.
        }
    }

    /// <summary>Calls every [PunRPC] method of that name on this GameObject's MonoBehaviours whose parameters fit.</summary>
    void Execute(string methodName, object[] args, double sent)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour mb in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            for (Type t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true)) continue;
                    object[] call = Fit(m.GetParameters(), args, sent);
                    if (call == null) continue;
                    found = true;
                    try { m.Invoke(mb, call); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                }
        if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute that takes " + args.Length + " parameter(s).");
    }

    object[] Fit(ParameterInfo[] ps, object[] args, double sent)
    {
        bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
        if (ps.Length != args.Length && !withInfo) return null;
        for (int i = 0; i < args.Length; i++)
            if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return null;
        if (!withInfo) return args;
        object[] call = new object[ps.Length];
        args.CopyTo(call, 0);
        call[args.Length] = new PhotonMessageInfo(PhotonNetwork.player, sent, this);
        return call;
    }
}
