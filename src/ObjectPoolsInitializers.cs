/*
 * Registers ten object pools with ObjectPoolManagerM during Awake, one for each of the
 * VillageTile1 to VillageTile10 pool types. Each pool pairs the prefab and the size found at the
 * same index in the two inspector arrays.
 */
using UnityEngine;

public class ObjectPoolsInitializers : MonoBehaviour
{
	/// <summary>
	/// Read at indices 0 to 9, so it needs at least ten entries.
	/// </summary>
	public GameObject[] pathObjects;

	/// <summary>
	/// Read at indices 0 to 9 in step with pathObjects, so it needs at least ten entries.
	/// </summary>
	public int[] pathObjectsPoolSizes;

	public static ObjectPoolsInitializers Instance;


	private void Awake ()
	{
		Instance = this;
		// The pools are created in Awake, so ObjectPoolManagerM.Instance must already be set when
		// this runs.
		InitializeObjectPools ();

	}

	void InitializeObjectPools ()
	{

		// Index i of both arrays feeds pool type VillageTile(i+1).
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile1, GetPool (pathObjects [0], pathObjectsPoolSizes [0]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile2, GetPool (pathObjects [1], pathObjectsPoolSizes [1]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile3, GetPool (pathObjects [2], pathObjectsPoolSizes [2]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile4, GetPool (pathObjects [3], pathObjectsPoolSizes [3]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile5, GetPool (pathObjects [4], pathObjectsPoolSizes [4]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile6, GetPool (pathObjects [5], pathObjectsPoolSizes [5]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile7, GetPool (pathObjects [6], pathObjectsPoolSizes [6]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile8, GetPool (pathObjects [7], pathObjectsPoolSizes [7]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile9, GetPool (pathObjects [8], pathObjectsPoolSizes [8]));
		ObjectPoolManagerM.Instance.CreatePool (PoolTypeM.VillageTile10, GetPool (pathObjects [9], pathObjectsPoolSizes [9]));
	}

	public ObjectPoolM GetPool (GameObject poolGameObject, int poolSize)
	{
		// The callback handed to each pool has an empty body, so each pooled object gets no extra
		// setup from it.
		return new ObjectPoolM (poolGameObject, poolSize, delegate(GameObject go) {
		});
	
	}
}
