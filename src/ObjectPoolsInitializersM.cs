/*
 * On Awake, stores itself as the static Instance and registers ten pools, VillageTile1 to
 * VillageTile10, with the shared pool manager, pairing pathObjects[i] with
 * pathObjectsPoolSizes[i].
 */
using UnityEngine;

public class ObjectPoolsInitializersM : MonoBehaviour
{
    /// <summary>
    /// Both arrays need at least ten entries in tile order; index 0 feeds VillageTile1 and index 9
    /// feeds VillageTile10.
    /// </summary>
    public GameObject[] pathObjects;
    public int[] pathObjectsPoolSizes;
    public static ObjectPoolsInitializersM Instance;

    /// <summary>
    /// Running in Awake registers the pools before any Start method of the scene's active objects
    /// runs.
    /// </summary>
    void Awake()
    {
        Instance = this;
        InitializeObjectPools();
    }

    void InitializeObjectPools()
    {
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile1, GetPool(pathObjects[0], pathObjectsPoolSizes[0]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile2, GetPool(pathObjects[1], pathObjectsPoolSizes[1]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile3, GetPool(pathObjects[2], pathObjectsPoolSizes[2]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile4, GetPool(pathObjects[3], pathObjectsPoolSizes[3]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile5, GetPool(pathObjects[4], pathObjectsPoolSizes[4]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile6, GetPool(pathObjects[5], pathObjectsPoolSizes[5]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile7, GetPool(pathObjects[6], pathObjectsPoolSizes[6]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile8, GetPool(pathObjects[7], pathObjectsPoolSizes[7]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile9, GetPool(pathObjects[8], pathObjectsPoolSizes[8]));
        ObjectPoolManagerM.Instance.CreatePool(PoolTypeM.VillageTile10, GetPool(pathObjects[9], pathObjectsPoolSizes[9]));
        
    }

    public ObjectPoolM GetPool(GameObject poolGameObject, int poolSize)
    {
        // A new pool is built on each call; when the type is already registered, CreatePool clears
        // the existing pool and discards this one.
        return new ObjectPoolM(poolGameObject, poolSize, go =>
        {
        });
    }
}
