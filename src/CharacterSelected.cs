/*
 * Shows the character model, spectacles, teeth and vehicle that match the selectedCharacter value
 * (0–4) read through CryptograpicEncryption, and makes the character flash on request. Start fills
 * the keys array and then applies the selection once, including the vehicle material texture.
 * Update reapplies the model choice and picks a vehicle every frame while
 * CollectableItems.isVehicleMode is on. StartBlink runs DoBlinks as a coroutine that toggles the
 * active model's renderers and leaves them enabled at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelected : MonoBehaviour {


	/// <summary>
	/// These arrays are indexed directly by selectedCharacter, so rajiniChar and rajiniSpects need
	/// five entries. A value outside 0–4 would throw in DoBlinks, while the selection methods would
	/// simply match no branch.
	/// </summary>
	public GameObject[]  rajiniChar;
	public GameObject[] rajiniSpects;
	/// <summary>
	/// Only two entries: index 0 serves characters 0 and 1, and index 1 serves characters 2 to 4.
	/// </summary>
	public GameObject[] rajiniTeethUp;
	public GameObject[] rajiniTeethDown;
	/// <summary>
	/// Four entries; characters 3 and 4 share vehicle[3].
	/// </summary>
	public GameObject[] vehicle;
	/// <summary>
	/// Needs at least four textures; characters 3 and 4 both use vmTexture[3].
	/// </summary>
	public Texture[] vmTexture;
	/// <summary>
	/// A material reference, so changing its mainTexture affects every renderer that shares it.
	/// </summary>
	public Material vmMaterial;


	void Start () {
		// The key array must be filled before SelectedCharacter, which reads selectedCharacter
		// through CryptograpicEncryption straight after.
		CryptograpicEncryption.keys = new string[5];
		CryptograpicEncryption.keys [0] = "KEY_PLACEHOLDER_0";
		CryptograpicEncryption.keys [1] = "KEY_PLACEHOLDER_1";
		CryptograpicEncryption.keys [2] = "KEY_PLACEHOLDER_2";
		CryptograpicEncryption.keys [3] = "KEY_PLACEHOLDER_3";
		CryptograpicEncryption.keys [4] = "KEY_PLACEHOLDER_4";
		// SelectedCharacter is the only place that sets vmMaterial's texture, so the texture
		// reflects the selection at scene start.
		SelectedCharacter();
	}

	void Update () {
		// Called every frame, but does nothing outside vehicle mode.
		SelectedCharacterVehicle ();
	}

	/// <summary>
	/// Each pass toggles the renderers, waits blinkTime, and then subtracts 12 * Time.deltaTime of
	/// the resuming frame rather than the time actually waited. At 60 fps that is 0.2 per pass, so
	/// a duration of 2.0 gives 10 toggles over about 2 s; at 30 fps it is 0.4 per pass, giving 5
	/// toggles.
	/// </summary>
	public IEnumerator DoBlinks(float duration, float blinkTime)
	{
		while (duration > 0.0f)
		{
			duration -= 12 * Time.deltaTime;

			// Reads the current selection on each pass and flips the body and spectacle renderers
			// together.
			rajiniChar[CryptograpicEncryption.GetInt("selectedCharacter")].GetComponent<SkinnedMeshRenderer>().enabled = !rajiniChar[CryptograpicEncryption.GetInt("selectedCharacter")].GetComponent<SkinnedMeshRenderer>().enabled;
			rajiniSpects[CryptograpicEncryption.GetInt("selectedCharacter")].GetComponent<MeshRenderer>().enabled = !rajiniSpects[CryptograpicEncryption.GetInt("selectedCharacter")].GetComponent<MeshRenderer>().enabled;

			yield return new WaitForSeconds(blinkTime);
		}

		// Forces both renderers back on, so an odd number of toggles, as at 30 fps, cannot leave
		// the model hidden.
		rajiniChar[CryptograpicEncryption.GetInt("selectedCharacter")].GetComponent<SkinnedMeshRenderer>().enabled = true;
		rajiniSpects[CryptograpicEncryption.GetInt("selectedCharacter")].GetComponent<MeshRenderer>().enabled = true;
	}

	/// <summary>
	/// Each branch enables only the entries at the selected index and disables the rest; any other
	/// value matches no branch and changes nothing.
	/// </summary>
	private void SelectedCharacter(){
		if(CryptograpicEncryption.GetInt("selectedCharacter") == 0){
			rajiniChar [0].SetActive (true);
			rajiniChar [1].SetActive (false);
			rajiniChar [2].SetActive (false);
			rajiniChar [3].SetActive (false);
			rajiniChar [4].SetActive (false);
			rajiniSpects [0].SetActive (true);
			rajiniSpects [1].SetActive (false);
			rajiniSpects [2].SetActive (false);
			rajiniSpects [3].SetActive (false);
			rajiniSpects [4].SetActive (false);
			rajiniTeethUp [0].SetActive (true);
			rajiniTeethUp [1].SetActive (false);
			rajiniTeethDown [0].SetActive (true);
			rajiniTeethDown [1].SetActive (false);
			vmMaterial.mainTexture = vmTexture [0];
		}

		if(CryptograpicEncryption.GetInt("selectedCharacter") == 1){
			rajiniChar [0].SetActive (false);
			rajiniChar [1].SetActive (true);
			rajiniChar [2].SetActive (false);
			rajiniChar [3].SetActive (false);
			rajiniChar [4].SetActive (false);
			rajiniSpects [0].SetActive (false);
			rajiniSpects [1].SetActive (true);
			rajiniSpects [2].SetActive (false);
			rajiniSpects [3].SetActive (false);
			rajiniSpects [4].SetActive (false);
			rajiniTeethUp [0].SetActive (true);
			rajiniTeethUp [1].SetActive (false);
			rajiniTeethDown [0].SetActive (true);
			rajiniTeethDown [1].SetActive (false);
			vmMaterial.mainTexture = vmTexture [1];
		}

		if(CryptograpicEncryption.GetInt("selectedCharacter") == 2){
			rajiniChar [0].SetActive (false);
			rajiniChar [1].SetActive (false);
			rajiniChar [2].SetActive (true);
			rajiniChar [3].SetActive (false);
			rajiniChar [4].SetActive (false);
			rajiniSpects [0].SetActive (false);
			rajiniSpects [1].SetActive (false);
			rajiniSpects [2].SetActive (true);
			rajiniSpects [3].SetActive (false);
			rajiniSpects [4].SetActive (false);
			// From character 2 onward, the second pair of teeth is shown.
			rajiniTeethUp [0].SetActive (false);
			rajiniTeethUp [1].SetActive (true);
			rajiniTeethDown [0].SetActive (false);
			rajiniTeethDown [1].SetActive (true);
			vmMaterial.mainTexture = vmTexture [2];
		}

		if (CryptograpicEncryption.GetInt ("selectedCharacter") == 3) {
			rajiniChar [0].SetActive (false);
			rajiniChar [1].SetActive (false);
			rajiniChar [2].SetActive (false);
			rajiniChar [3].SetActive (true);
			rajiniChar [4].SetActive (false);
			rajiniSpects [0].SetActive (false);
			rajiniSpects [1].SetActive (false);
			rajiniSpects [2].SetActive (false);
			rajiniSpects [3].SetActive (true);
			rajiniSpects [4].SetActive (false);
			rajiniTeethUp [0].SetActive (false);
			rajiniTeethUp [1].SetActive (true);
			rajiniTeethDown [0].SetActive (false);
			rajiniTeethDown [1].SetActive (true);
			vmMaterial.mainTexture = vmTexture [3];
		}

		if (CryptograpicEncryption.GetInt ("selectedCharacter") == 4) {
			rajiniChar [0].SetActive (false);
			rajiniChar [1].SetActive (false);
			rajiniChar [2].SetActive (false);
			rajiniChar [3].SetActive (false);
			rajiniChar [4].SetActive (true);
			rajiniSpects [0].SetActive (false);
			rajiniSpects [1].SetActive (false);
			rajiniSpects [2].SetActive (false);
			rajiniSpects [3].SetActive (false);
			rajiniSpects [4].SetActive (true);
			rajiniTeethUp [0].SetActive (false);
			rajiniTeethUp [1].SetActive (true);
			rajiniTeethDown [0].SetActive (false);
			rajiniTeethDown [1].SetActive (true);
			vmMaterial.mainTexture = vmTexture [3];
		}
	}

	public void StartBlink(){
		// Each call starts its own coroutine: 2 s nominal, with 0.2 s between toggles.
		StartCoroutine(DoBlinks(2.0f, 0.2f));
	}
		
	/// <summary>
	/// Applies the same model, spectacle and teeth choice as SelectedCharacter, plus one of the
	/// four vehicles, but leaves vmMaterial untouched. Because it reruns every frame, a change of
	/// selection shows up at once.
	/// </summary>
	private void SelectedCharacterVehicle(){
		if (CollectableItems.isVehicleMode) {
			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 0) {
				rajiniChar [0].SetActive (true);
				rajiniChar [1].SetActive (false);
				rajiniChar [2].SetActive (false);
				rajiniChar [3].SetActive (false);
				rajiniChar [4].SetActive (false);
				rajiniSpects [0].SetActive (true);
				rajiniSpects [1].SetActive (false);
				rajiniSpects [2].SetActive (false);
				rajiniSpects [3].SetActive (false);
				rajiniSpects [4].SetActive (false);
				rajiniTeethUp [0].SetActive (true);
				rajiniTeethUp [1].SetActive (false);
				rajiniTeethDown [0].SetActive (true);
				rajiniTeethDown [1].SetActive (false);

				vehicle [0].SetActive (true);
				vehicle [1].SetActive (false);
				vehicle [2].SetActive (false);
				vehicle [3].SetActive (false);
			}

			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 1) {
				rajiniChar [0].SetActive (false);
				rajiniChar [1].SetActive (true);
				rajiniChar [2].SetActive (false);
				rajiniChar [3].SetActive (false);
				rajiniChar [4].SetActive (false);
				rajiniSpects [0].SetActive (false);
				rajiniSpects [1].SetActive (true);
				rajiniSpects [2].SetActive (false);
				rajiniSpects [3].SetActive (false);
				rajiniSpects [4].SetActive (false);
				rajiniTeethUp [0].SetActive (true);
				rajiniTeethUp [1].SetActive (false);
				rajiniTeethDown [0].SetActive (true);
				rajiniTeethDown [1].SetActive (false);

				vehicle [0].SetActive (false);
				vehicle [1].SetActive (true);
				vehicle [2].SetActive (false);
				vehicle [3].SetActive (false);
			}

			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 2) {
				rajiniChar [0].SetActive (false);
				rajiniChar [1].SetActive (false);
				rajiniChar [2].SetActive (true);
				rajiniChar [3].SetActive (false);
				rajiniChar [4].SetActive (false);
				rajiniSpects [0].SetActive (false);
				rajiniSpects [1].SetActive (false);
				rajiniSpects [2].SetActive (true);
				rajiniSpects [3].SetActive (false);
				rajiniSpects [4].SetActive (false);
				rajiniTeethUp [0].SetActive (false);
				rajiniTeethUp [1].SetActive (true);
				rajiniTeethDown [0].SetActive (false);
				rajiniTeethDown [1].SetActive (true);

				vehicle [0].SetActive (false);
				vehicle [1].SetActive (false);
				vehicle [2].SetActive (true);
				vehicle [3].SetActive (false);
			}
			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 3) {
				rajiniChar [0].SetActive (false);
				rajiniChar [1].SetActive (false);
				rajiniChar [2].SetActive (false);
				rajiniChar [3].SetActive (true);
				rajiniChar [4].SetActive (false);
				rajiniSpects [0].SetActive (false);
				rajiniSpects [1].SetActive (false);
				rajiniSpects [2].SetActive (false);
				rajiniSpects [3].SetActive (true);
				rajiniSpects [4].SetActive (false);
				rajiniTeethUp [0].SetActive (false);
				rajiniTeethUp [1].SetActive (true);
				rajiniTeethDown [0].SetActive (false);
				rajiniTeethDown [1].SetActive (true);

				vehicle [0].SetActive (false);
				vehicle [1].SetActive (false);
				vehicle [2].SetActive (false);
				vehicle [3].SetActive (true);
			}
			if (CryptograpicEncryption.GetInt ("selectedCharacter") == 4) {
				rajiniChar [0].SetActive (false);
				rajiniChar [1].SetActive (false);
				rajiniChar [2].SetActive (false);
				rajiniChar [3].SetActive (false);
				rajiniChar [4].SetActive (true);
				rajiniSpects [0].SetActive (false);
				rajiniSpects [1].SetActive (false);
				rajiniSpects [2].SetActive (false);
				rajiniSpects [3].SetActive (false);
				rajiniSpects [4].SetActive (true);
				rajiniTeethUp [0].SetActive (false);
				rajiniTeethUp [1].SetActive (true);
				rajiniTeethDown [0].SetActive (false);
				rajiniTeethDown [1].SetActive (true);

				vehicle [0].SetActive (false);
				vehicle [1].SetActive (false);
				vehicle [2].SetActive (false);
				vehicle [3].SetActive (true);
			}
		}
	}
}
