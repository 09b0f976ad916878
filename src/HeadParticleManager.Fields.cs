using UnityEngine;
using UnityEngine.Networking;

public partial class HeadParticleManager : NetworkBehaviour
{
    // The hit flash starts opaque white and fades to the same white, transparent.
    Color flashWhite = new Color(1f, 1f, 1f, 1f);
    Color flashAlpha = new Color(1f, 1f, 1f, 0f);
}
