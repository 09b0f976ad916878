// Stand-in for Unity's networking attributes: markers the game's scripts carry; nothing reads them
// here. Not Unity's code; written from the game's calls.
using System;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    public class CommandAttribute : Attribute { }
    public class ClientRpcAttribute : Attribute { }
    public class ServerAttribute : Attribute { }
    public class ServerCallbackAttribute : Attribute { }
    public class ClientAttribute : Attribute { }
}
