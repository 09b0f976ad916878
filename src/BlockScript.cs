/*
 * Moves a pooled block toward negative z each frame during play and hands it back to its pool once
 * past z -600.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour { 
	private float speed;
    public PoolTypeM poolType;

	void Update () {
		if (GameplayUIManager.isStart) {
			if (CollectableItems.isVehicleMode) {
				speed = -0.8f * Time.timeScale;
			} else {
				speed = -0.2f * Time.timeScale;
			}
			transform.Translate (0,0,speed);
			if(transform.position.z < -600){
                ObjectPoolManagerM.Instance.Destroy(poolType, gameObject);
			}
		}
	}
}
