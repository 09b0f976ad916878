// Stand-in for Unity's NetworkIdentity and NetworkInstanceId: the net id of an object, and whether
// it is this process's local player (the host marks it). Not Unity's code; written from the game's calls.
using System.Runtime.CompilerServices;

namespace UnityEngine.Networking
{
    public class NetworkIdentity : MonoBehaviour
    {
        static uint lastId;
        // Kept per instance outside the fields, so a copy made by Instantiate gets its own id.
        static readonly ConditionalWeakTable<NetworkIdentity, object> ids = new ConditionalWeakTable<NetworkIdentity, object>();

        public bool isLocalPlayer;

        public NetworkInstanceId netId
        {
            get { return (NetworkInstanceId)ids.GetValue(this, _ => new NetworkInstanceId(++lastId)); }
        }

        void Awake()
        {
            var id = netId;
        }
    }

    public struct NetworkInstanceId
    {
        public NetworkInstanceId(uint value)
        {
            Value = value;
        }

        public uint Value { get; }

        public static bool operator ==(NetworkInstanceId a, NetworkInstanceId b) { return a.Value == b.Value; }
        public static bool operator !=(NetworkInstanceId a, NetworkInstanceId b) { return a.Value != b.Value; }
        public override bool Equals(object obj) { return obj is NetworkInstanceId other && other.Value == Value; }
        public override int GetHashCode() { return (int)Value; }
        public override string ToString() { return Value.ToString(); }
    }
}
