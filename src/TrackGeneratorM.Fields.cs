using UnityEngine;
using UnityEngine.Networking;

public partial class TrackGeneratorM : NetworkBehaviour {

    // Offset of each new tile from the previous one.
    Vector3 factor;
}
