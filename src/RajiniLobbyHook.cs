using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Prototype.NetworkLobby;


/// <summary>
/// Lobby hook.
/// Passes the name chosen in the lobby on to the game player object.
/// </summary>
public class RajiniLobbyHook : Prototype.NetworkLobby.LobbyHook
{
    
    /// <summary>
    /// Runs on the server for each player once the game scene loads. Both objects must carry the
    /// expected components, or this throws.
    /// </summary>
    public override void OnLobbyServerSceneLoadedForPlayer(NetworkManager manager, GameObject lobbyPlayer, GameObject gamePlayer)
    {
        LobbyPlayer lobby = lobbyPlayer.GetComponent<LobbyPlayer>();

        Player player = gamePlayer.GetComponent<Player>();

        player.NetworkplayerName = lobby.playerName;

       
    }
    
}
