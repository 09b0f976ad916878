/*
 * Deactivates this object as soon as any of the four power-up modes is active.
 */
using UnityEngine;

public class PowerUpsEnableDisable : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(CollectableItems.isMagnetizedCoin || CollectableItems.is2xMode || CollectableItems.isRajiniMode || CollectableItems.isVehicleMode)
        {
			gameObject.SetActive (false);

           
        }
	}
}
