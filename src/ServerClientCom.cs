/*
 * Runs a three-hop round trip when a local player spawns: the client sends a command, and the
 * server handles it and broadcasts an RPC that logs on the clients. Start calls ClientFunction,
 * which calls CallCmdRunOnServer. That method either runs the command at once on a host or sends a
 * message carrying the command's id and this object's netId. The static constructor registers each
 * id with an Invoke method, and the receiving side's Invoke method casts the target back to
 * ServerClientCom and calls the handler.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;


public class ServerClientCom : NetworkBehaviour {

    private static int kCmdCmdRunOnServer;
    private static int kRpcRpcRunOnClient;

    // Use this for initialization
    void Start () {
        // Only the local player's own instance starts the exchange, so each player's client
        // triggers it once.
        if (isLocalPlayer)
        {
            ClientFunction();
        }
    }
    [Client]
    void ClientFunction()
    {
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void ServerClientCom::ClientFunction()' called on server");
            return;
        }
        print("I am the client: " + gameObject.name);
        CallCmdRunOnServer();
    }

    [Command]
    void CmdRunOnServer()
    {
        print("The client called me to run on the server: " + gameObject.name);
        ServerFunction();
    }

    [Server]
    void ServerFunction()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void ServerClientCom::ServerFunction()' called on client");
            return;
        }
        print("I am the server, I handle the important decisions: " + gameObject.name);
        CallRpcRunOnClient();
    }

    [ClientRpc]
    void RpcRunOnClient()
    {
        print("The server called me to run on the client: " + gameObject.name);
    }

    #region UNET
    void UNetVersion()
    {
    }

    protected static void InvokeCmdCmdRunOnServer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRunOnServer called on client.");
            return;
        }
        ((ServerClientCom)obj).CmdRunOnServer();
    }

    public void CallCmdRunOnServer()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdRunOnServer called on server.");
            return;
        }

        // On a host the client is also the server, so the command runs directly without a network
        // message.
        if (isServer)
        {
            CmdRunOnServer();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdRunOnServer);
        // The netId lets the receiver find this object before it invokes the registered command
        // handler.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdRunOnServer");
    }

    protected static void InvokeRpcRpcRunOnClient(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcRunOnClient called on server.");
            return;
        }
        ((ServerClientCom)obj).RpcRunOnClient();
    }

    public void CallRpcRunOnClient()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRunOnClient called on client.");
            return;
        }
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcRunOnClient);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcRunOnClient");
    }
    /// <summary>
    /// The sending and receiving sides must use the same id constants registered here; a message
    /// whose id is not registered has no handler to run.
    /// </summary>
    static ServerClientCom()
    {
        kCmdCmdRunOnServer = -1418681382;
        NetworkBehaviour.RegisterCommandDelegate(typeof(ServerClientCom), kCmdCmdRunOnServer, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdRunOnServer));
        kRpcRpcRunOnClient = 625976012;
        NetworkBehaviour.RegisterRpcDelegate(typeof(ServerClientCom), kRpcRpcRunOnClient, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcRunOnClient));
        NetworkCRC.RegisterBehaviour("ServerClientCom", 0);
    }
    /// <summary>
    /// Returning false reports no state to synchronise, and OnDeserialize matches it by reading
    /// nothing.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
  #endregion
}
