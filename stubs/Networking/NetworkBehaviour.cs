// Stand-in for Unity's NetworkBehaviour: a behaviour whose commands and RPCs are delivered within
// this one process. Not Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        static readonly Dictionary<int, (Type type, CmdDelegate call)> commands = new Dictionary<int, (Type, CmdDelegate)>();
        static readonly Dictionary<int, (Type type, CmdDelegate call)> rpcs = new Dictionary<int, (Type, CmdDelegate)>();

        public bool isLocalPlayer { get { var id = Identity(); return id != null && id.isLocalPlayer; } }
        public bool isServer { get { return NetworkServer.active; } }
        public NetworkInstanceId netId { get { var id = Identity(); return id != null ? id.netId : default(NetworkInstanceId); } }

        /// <summary>
        /// Also searches parents and gives null silently; Unity looks only on this object and logs
        /// an error.
        /// </summary>
        NetworkIdentity Identity()
        {
            return GetComponentInParent<NetworkIdentity>();
        }

        public static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            commands[cmdHash] = (invokeClass, func);
        }

        public static void RegisterRpcDelegate(Type invokeClass, int rpcHash, CmdDelegate func)
        {
            rpcs[rpcHash] = (invokeClass, func);
        }

        /// <summary>
        /// Runs at once in this process, ignoring channelId; Unity sends commands to the server
        /// over that channel.
        /// </summary>
        public void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            Deliver(commands, writer, cmdName);
        }

        /// <summary>
        /// Calls the RPC once, here; Unity sends it to every client.
        /// </summary>
        public void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
        {
            Deliver(rpcs, writer, rpcName);
        }

        // Reads the header back (size, message type, hash, netId) and calls the registered delegate
        // on the object with that netId, the reader left on the arguments.
        static void Deliver(Dictionary<int, (Type type, CmdDelegate call)> table, NetworkWriter writer, string name)
        {
            var reader = new NetworkReader(writer);
            reader.ReadInt16();
            reader.ReadInt16();
            int hash = (int)reader.ReadPackedUInt32();
            NetworkInstanceId id = reader.ReadNetworkId();
            if (!table.TryGetValue(hash, out var entry))
            {
                Debug.LogError("Network: no delegate registered for " + name);
                return;
            }
            GameObject target = ClientScene.FindLocalObject(id);
            Component behaviour = target != null ? target.GetComponent(entry.type) : null;
            if (behaviour == null)
            {
                Debug.LogError("Network: no " + entry.type.Name + " with netId " + id + " for " + name);
                return;
            }
            entry.call((NetworkBehaviour)behaviour, reader);
        }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
        {
            return false;
        }

        public virtual void OnDeserialize(NetworkReader reader, bool initialState)
        {
        }
    }
}
