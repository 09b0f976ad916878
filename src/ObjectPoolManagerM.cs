/*
 * A lazily created singleton holds one ObjectPoolM per PoolTypeM and forwards spawn, destroy and
 * reset calls to the pool of the requested type. Pools must be registered through CreatePool
 * before Spawn or Destroy can find them; for an unregistered type, GetPool logs the type and
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ObjectPoolManagerM
{
    public Dictionary<PoolTypeM, ObjectPoolM> objectsPool;

    private static ObjectPoolManagerM instance = null;
    public static ObjectPoolManagerM Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ObjectPoolManagerM();
                instance.objectsPool = new Dictionary<PoolTypeM, ObjectPoolM>();
            }
            return instance;
        }
    }

    public void CreatePool(PoolTypeM type, ObjectPoolM pool)
    {
        if (!objectsPool.ContainsKey(type))
        {
            objectsPool.Add(type, pool);
        }
        else
        {
            // A second registration keeps the first pool and only clears it; the pool passed in is
            // not stored.
            objectsPool[type].Clear();  
        }
    }

    public void Reset()
    {
        foreach (var pool in objectsPool)
        {
            pool.Value.Reset();
        }
    }

    public ObjectPoolM GetPool(PoolTypeM type)
    {

        try
        {
            return objectsPool[type];
        }
        catch
        {
            Debug.Log(type);
        }
        return null;

    }

    public GameObject Spawn(PoolTypeM type, Vector3 instantiateVector)
    {
        // With no pools registered at all, Spawn returns null; every spawn uses identity rotation.
        if (objectsPool.Any())
        {

            return Instance.GetPool(type).Spawn(instantiateVector, Quaternion.identity);
        }
        return null;
    }

    public void Destroy(PoolTypeM type, GameObject target)
    {
        if (Instance.objectsPool.Any())
        {
            Instance.GetPool(type).Destroy(target);
        }
    }
}
