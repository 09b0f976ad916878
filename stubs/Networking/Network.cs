// Stand-in for Unity's networking statics and managers: every player runs in this one process,
// and the host process is both server and first client. Not Unity's code; written from the game's calls.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        public static bool active;
    }

    public static class NetworkClient
    {
        public static bool active;
    }

    public static class ClientScene
    {
        public static GameObject FindLocalObject(NetworkInstanceId netId)
        {
            foreach (GameObject go in Engine.Objects)
            {
                var identity = go.GetComponent<NetworkIdentity>();
                if (identity != null && identity.netId == netId)
                    return go;
            }
            return null;
        }
    }

    public static class NetworkCRC
    {
        public static readonly Dictionary<string, int> scripts = new Dictionary<string, int>();

        public static void RegisterBehaviour(string name, int channel)
        {
            scripts[name] = channel;
        }
    }

    public class NetworkManager : MonoBehaviour
    {
    }

    public class NetworkLobbyManager : NetworkManager
    {
        public int lobbySceneIndex = 5;

        public void ServerReturnToLobby()
        {
            SceneManager.LoadScene(lobbySceneIndex);
        }
    }
}
