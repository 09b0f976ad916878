/*
 * Whenever this object is enabled while sitting exactly at the world origin, every one of its
 * direct children is reactivated.
 */
using UnityEngine;

public class HurdlesEnabler : MonoBehaviour {

    int children;
    private void OnEnable()
    {
        if (transform.position == Vector3.zero)
        {
            children = transform.childCount;
            for (int i = 0; i < children; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}
