/*
 * When a collider tagged "Hurdles" enters this trigger, every direct child of that object is
 * reactivated, whatever its current state.
 */
using UnityEngine;

public class ObsEnabler : MonoBehaviour {

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<Collider>().gameObject.tag == "Hurdles")
        {
            int children = other.transform.childCount;
            for (int i = 0; i < children; i++)
            { 
               other.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}
