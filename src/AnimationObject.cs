/*
 * Exposes public methods that activate two assigned scene objects or play the "BulbSparkUp"
 * animation on the object named "Bulb".
 */
using UnityEngine;

public class AnimationObject : MonoBehaviour {

    public GameObject glowBulb;
    public GameObject roomRL;

    // Use this for initialization
    void Start () 
    {
        
    }
    
    // Update is called once per frame
    void Update () 
    {
        
    }
    public void glowBulbOn()
    {
        glowBulb.SetActive(true);
    }
    public void bulbUp()
    {
        // Finds "Bulb" by name on each call; it must be active and have an Animator.
        GameObject.Find("Bulb").GetComponent<Animator>().Play("BulbSparkUp");
    }
    public void enableRoomSprite()
    {
        roomRL.SetActive(true);
    }
}
