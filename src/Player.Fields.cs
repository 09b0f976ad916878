using UnityEngine;
using UnityEngine.Networking;

public partial class Player : NetworkBehaviour {

	Color reqColor;											// Finish screen colour of this frame
	Color AlphaSC = new Color (1f, 1f, 1f, 0f);				// Finish screen fades in from transparent
	Color WhiteSC = new Color (1f, 1f, 1f, 1f);				// to white

	/// <summary>
	/// Setter of the playerName SyncVar: the name goes through its hook, so the object takes it too.
	/// </summary>
	public string NetworkplayerName {
		get { return playerName; }
		set { OnNameChanged (value); }
	}
}
