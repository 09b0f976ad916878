using UnityEngine;

/// <summary>
/// Holds no state and does nothing at run time; attaching it has no effect.
/// </summary>
public class PlayerNames : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
