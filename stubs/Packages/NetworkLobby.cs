// Stand-in for the lobby sample the game was built on (not served): the hook the lobby calls for
// each player when the game scene loads, and the lobby player's chosen name. Not the sample's code;
// written from the game's calls.
using UnityEngine;
using UnityEngine.Networking;

namespace Prototype.NetworkLobby
{
    public class LobbyHook : MonoBehaviour
    {
        public virtual void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
        {
        }
    }

    public class LobbyPlayer : MonoBehaviour
    {
        public string playerName;
    }
}
