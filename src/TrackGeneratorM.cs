/*
 * Chains pooled village tiles 60 units apart along z. Start sets the offset and spawns one tile,
 * and each trigger contact with a VillageTile-tagged collider spawns the next tile ahead of the
 * previous one. prevObject must be assigned before Start, since its position is read.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class TrackGeneratorM : NetworkBehaviour {

    public GameObject prevObject ;
    public int randNum;
    // Use this for initialization
    void Start () {
        factor = new Vector3(0, 0, 60);
        GenerateTracks();
    }
	
	void GenerateTracks () {
        // The int overload excludes the maximum, so values run from 0 to 20: 11 of the 21 values
        // pick VillageTile1 and 10 pick VillageTile2.
        randNum = Random.Range(0, 21);
        if (randNum >= 0 && randNum <= 10)
        {
            prevObject = ObjectPoolManagerM.Instance.Spawn(PoolTypeM.VillageTile1, prevObject.transform.position + factor);
        }
        else if (randNum >= 11 && randNum <= 20)
        {
            prevObject = ObjectPoolManagerM.Instance.Spawn(PoolTypeM.VillageTile2, prevObject.transform.position + factor);
        }
        else
        {
            prevObject = ObjectPoolManagerM.Instance.Spawn(PoolTypeM.VillageTile1, prevObject.transform.position + factor);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().gameObject.tag == "VillageTile")
        {
            GenerateTracks();
        }
    }

    #region unity doc version
    void UNetVersion()
    {
        // empty if no UNET code
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
    #endregion
}
