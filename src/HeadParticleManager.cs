/*
 * When the local player's trigger touches an obstacle, the player is slowed, a collision sound
 * plays, the obstacle is hidden and a UI flash image is set to flashWhite. Update then fades it
 * towards flashAlpha until ResetM stops the fade half a second later. Each hit also shows the head
 * particle across the network: the hitting client shows it and sends a command, then the server
 * shows it and sends an RPC so the other clients show it too. Every path that enables the particle
 * schedules DisableHeadParticle two seconds later. The Call* methods build the messages, and the
 * Invoke* methods unpack them, matched by hash ids registered in the static constructor.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class HeadParticleManager : NetworkBehaviour
{

    [SerializeField]
    GameObject headParticle;
    /// <summary>
    /// Seconds for the flash to go from flashWhite to flashAlpha; t advances by deltaTime /
    /// FlashLength, so at 60 fps that is about 0.0167 / 0.3 ≈ 0.056 per frame, roughly 18 frames.
    /// </summary>
    float FlashLength = .3f;
    /// <summary>
    /// True from a hit until ResetM runs; the fade in Update only advances while it is set.
    /// </summary>
    bool isHeadParticle = false;
    Player player;
    GameObject flash;
    /// <summary>
    /// Fade progress from 0 towards 1; ResetM puts it back to 0 for the next hit.
    /// </summary>
    float t = 0;
    AudioSource CollideObs;
    /// <summary>
    /// Read from this same object; its isStartControl must also be true for the fade to advance.
    /// </summary>
    GameplayUIManagerM gm;
    // Use this for initialization
    void Start()
    {
        player = GetComponent<Player>();

        CollideObs = GameObject.Find("CollideObs").GetComponent<AudioSource>();
        gm = gameObject.GetComponent<GameplayUIManagerM>();
        
    }
    private void OnEnable()
    {
        // Looked up by name on every enable, which on the first enable happens before Start.
        flash = GameObject.Find("Flash");
    }
    // Update is called once per frame
    void Update()
    {

        if (isHeadParticle && gm.isStartControl)
        {
            // Color.Lerp clamps t, so a t slightly past 1 still gives flashAlpha; the last colour
            // set stays on the image after ResetM.
            Color32 reqColor = Color.Lerp(flashWhite, flashAlpha, t);
            flash.GetComponent<UnityEngine.UI.Image>().color = reqColor;

            if (t < 1)
                t += Time.deltaTime / FlashLength;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the owning client's instance reacts, so other copies of this player ignore the
        // trigger and each hit sends a single command.
        if (!isLocalPlayer)
            return;
        // Plain obstacles hide themselves; the Octopus branch below hides the hit object's parent
        // instead, taking its children with it.
        if (other.gameObject.tag == "obs" || other.gameObject.tag == "FlyWalker" || other.gameObject.tag == "WeightDropper"|| other.gameObject.tag == "BaseShooter")
        {
            player.playerSpeed = .05f;
            player.isRegainSpeed = true;
            CollideObs.Play();
            other.gameObject.SetActive(false);
            flash.GetComponent<UnityEngine.UI.Image>().color = flashWhite;
            isHeadParticle = true;
            // By 0.5 s the 0.3 s fade has already finished, so ResetM only ends it and clears t.
            Invoke("ResetM", .5f);
            ClientFunction();
        }
        if (other.gameObject.tag == "Octopus")
        {
            player.playerSpeed = .05f;
            player.isRegainSpeed = true;
            CollideObs.Play();
            other.gameObject.transform.parent.gameObject.SetActive(false);
            flash.GetComponent<UnityEngine.UI.Image>().color = flashWhite;
            isHeadParticle = true;
            Invoke("ResetM", .5f);
            ClientFunction();
        }
    }

    void ResetM()
    {
        isHeadParticle = false;
        t = 0;
    }

    void DisableHeadParticle()
    {
        headParticle.SetActive(false);
    }

    [Client]
    void ClientFunction()
    {
        // When only a server is running, this logs and returns, so neither the command nor the
        // local particle happens.
        if (!NetworkClient.active)
        {
            Debug.LogWarning("[Client] function 'System.Void HeadParticleManager::ClientFunction()' called on server");
            return;
        }

        // On a host this runs ServerFunction directly, so the particle is enabled both there and
        // here, and each schedules its own disable.
        CallCmdRunOnServer();
        headParticle.SetActive(true);
        Invoke("DisableHeadParticle", 2.0f);
    }

    [Command]
    void CmdRunOnServer()
    {
        ServerFunction();
    }

    [Server]
    void ServerFunction()
    {
        if (!NetworkServer.active)
        {
            Debug.LogWarning("[Server] function 'System.Void HeadParticleManager::ServerFunction()' called on client");
            return;
        }
        // Reached only through a hit's command, so every client is told to show the effect: the
        // hit flag is set on the hitting client's copy, not on the server's.
        CallRpcRunOnClient(true);
        headParticle.SetActive(true);
        Invoke("DisableHeadParticle", 2.0f);

    }

    [ClientRpc]
    void RpcRunOnClient(bool playHP)
    {
        if (playHP)
        {
            headParticle.SetActive(true);
            Invoke("DisableHeadParticle", 2.0f);
        }
    }
    static int kCmdCmdRunOnServer = -268252986;
    static int kRpcRpcRunOnClient = 1776404408;
    static HeadParticleManager()
    {
        // Maps each hash id to its Invoke* method so incoming messages with that id reach this
        // class; the Call* methods write the same static fields into outgoing messages.
        NetworkBehaviour.RegisterCommandDelegate(typeof(HeadParticleManager), kCmdCmdRunOnServer, new NetworkBehaviour.CmdDelegate(InvokeCmdCmdRunOnServer));
        NetworkBehaviour.RegisterRpcDelegate(typeof(HeadParticleManager), kRpcRpcRunOnClient, new NetworkBehaviour.CmdDelegate(InvokeRpcRpcRunOnClient));
        NetworkCRC.RegisterBehaviour("HeadParticleManager", 0);
    }

    /// <summary>
    /// No state is synced: nothing is written, and returning false reports no change, which matches
    /// the empty OnDeserialize.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }

    void UNetVersion()
    {
    }
    protected static void InvokeCmdCmdRunOnServer(NetworkBehaviour obj, NetworkReader reader)
    {
        // A command that arrives where no server is running is logged and dropped.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdRunOnServer called on client.");
        }
        else
        {
            ((HeadParticleManager)obj).CmdRunOnServer();
        }
    }

    public void CallCmdRunOnServer()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdRunOnServer called on server.");
        }
        else
        {
            // On a host the server is local, so the command runs directly and no message is sent.
            if (isServer)
            {
                CmdRunOnServer();
                return;
            }
            // Message layout: two header shorts, the command's hash id, then the netId naming the
            // target object; CmdRunOnServer takes no arguments, so nothing follows.
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)5);
            networkWriter.WritePackedUInt32((uint)kCmdCmdRunOnServer);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            SendCommandInternal(networkWriter, 0, "CmdRunOnServer");
        }
    }

    protected static void InvokeRpcRpcRunOnClient(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcRunOnClient called on server.");
        }
        else
        {
            ((HeadParticleManager)obj).RpcRunOnClient(reader.ReadBoolean());
        }
    }

    public void CallRpcRunOnClient(bool playHP)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcRunOnClient called on client.");
        }
        else
        {
            // Same layout as the command, plus the bool argument that InvokeRpcRpcRunOnClient
            // reads back with ReadBoolean, so the write and read order must match.
            NetworkWriter networkWriter = new NetworkWriter();
            networkWriter.Write((short)0);
            networkWriter.Write((short)2);
            networkWriter.WritePackedUInt32((uint)kRpcRpcRunOnClient);
            networkWriter.Write(GetComponent<NetworkIdentity>().netId);
            networkWriter.Write(playHP);
            SendRPCInternal(networkWriter, 0, "RpcRunOnClient");
        }

    }
}
