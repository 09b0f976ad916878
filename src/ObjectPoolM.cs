/*
 * Reuses inactive copies of one prefab. Spawn moves a copy from the free list to the used list,
 * then places and activates it. Destroy deactivates a copy and moves it back. Reset returns every
 * used copy at once, while Clear only empties both lists and leaves the objects in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inactive copies of one prefab, made up front. Spawn hands out a free copy (a new one when none
/// is free) and Destroy takes it back.
/// </summary>
public class ObjectPoolM
{
    GameObject prefab;
    System.Action<GameObject> onCreate;
    List<GameObject> freeObjects = new List<GameObject>();
    List<GameObject> usedObjects = new List<GameObject>();

    public ObjectPoolM(GameObject prefab, int size, System.Action<GameObject> onCreate)
    {
        this.prefab = prefab;
        this.onCreate = onCreate;
        for (int i = 0; i < size; i++)
        {
            freeObjects.Add(Create());
        }
    }

    GameObject Create()
    {
        GameObject go = Object.Instantiate(prefab);
        go.SetActive(false);
        // Runs once per copy, including the extra copies Spawn makes, while the copy is still
        // inactive; a null onCreate throws here.
        onCreate(go);
        return go;
    }

    public GameObject Spawn(Vector3 position, Quaternion rotation)
    {
        GameObject go;
        if (freeObjects.Count > 0)
        {
            // Takes the earliest added free copy; with none left the pool grows by one.
            go = freeObjects[0];
            freeObjects.RemoveAt(0);
        }
        else
        {
            go = Create();
        }
        usedObjects.Add(go);
        // Placed before activation, so components enabled by SetActive already see the new pose.
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    public void Destroy(GameObject target)
    {
        usedObjects.Remove(target);
        target.SetActive(false);
        // Keeps a copy from being listed twice as free when Destroy is called on it again.
        if (!freeObjects.Contains(target))
        {
            freeObjects.Add(target);
        }
    }

    public void Reset()
    {
        foreach (GameObject go in usedObjects)
        {
            go.SetActive(false);
            freeObjects.Add(go);
        }
        usedObjects.Clear();
    }

    public void Clear()
    {
        freeObjects.Clear();
        usedObjects.Clear();
    }
}
