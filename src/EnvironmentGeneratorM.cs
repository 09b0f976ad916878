/*
 * Builds a pool of inactive environment pieces under this object when it wakes, and resets the
 * static counters and references that other code reads. Each round of the outer loop instantiates
 * one copy of every prefab in EnvironmentPrefabs, parents it here, records it in CurrentPrefabs
 * and deactivates it. Because the statics belong to the class rather than to an instance, Awake
 * overwrites whatever a previous generator left in them. After pooling, the last child is taken as
 * the source piece, and that piece's last child becomes finalgameobj.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class EnvironmentGeneratorM : NetworkBehaviour
{

    public List<GameObject> EnvironmentPrefabs;
    public List<GameObject> CurrentPrefabs;
    public List<GameObject> FinishedPrefab;
    
    public GameObject defaultgameobject;

    public GameObject lastgameobject;

	public  GameObject updategameobj;

    public GameObject checkgmobj;

    GameObject preobj;
    public static bool lst,middle;


    int i;
    public static int totalenvironment_pieces;

    Raycaster raycst;

    public static float TotalZlen;
    public static float updatepos;
    public static GameObject firstgameobj;

    public static GameObject finalgameobj;

    GameObject source;
    public static bool fsttime;

    public  int aipool_number;

    bool firsttime;
    public static float parent_pos;
    bool activateprefab;
    // Use this for initialization
    void Awake()
    {
        fsttime = true;
        totalenvironment_pieces = 1;
        lastgameobject = defaultgameobject;
        // With aipool_number 2 and three prefabs A, B and C, six instances are made in the order
        // A, B, C, A, B, C. A value of zero or less makes no instances.
        for (int j = 0; j < aipool_number; j++)
        {
            for (int i = 0; i < EnvironmentPrefabs.Count; i++)
            {
                GameObject instance =
                Instantiate(EnvironmentPrefabs[i]);
                instance.transform.parent = gameObject.transform;
                 CurrentPrefabs.Add(instance);
                instance.SetActive(false);
            }
        }
        // Setting a parent places the new child last, so this picks the most recent instance (the
        // copy of the last prefab in the final round), or an existing child if nothing was pooled.
        source = transform.GetChild(transform.childCount - 1).gameObject;

        finalgameobj = source.transform.GetChild(source.transform.childCount - 1).gameObject;
    }
}
