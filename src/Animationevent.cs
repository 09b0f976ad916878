/*
 * Holds Rajini's animation state in static flags that any script can read, and offers
 * parameterless public methods that set or clear them. RajiniStateBehaviorM also writes isSliding
 * when slide states are entered and left. Awake clears the jump and slide flags when an instance
 * loads, because static fields keep their values across scene loads.
 */
using UnityEngine;

public class Animationevent : MonoBehaviour {

    public static bool isSliding = false;
    public static bool isJumping;
    public static bool isSide;
    public static bool isJumpSlide;
    public static bool isSlideDeath;
    /// <summary>
    /// Found by name in Start, so restTrigger must not run before Start has set it.
    /// </summary>
    GameObject rajini;
    private void Awake()
    {
        isSliding = false;
        isJumping = false;
        isJumpSlide = false;
        isSlideDeath = false;
    }

    private void Start()
    {
        rajini = GameObject.Find("ChottaRajini");
    }

    public void ControllerON()
    {

        isSliding = false;
        isJumping = false;
        isJumpSlide = false;
        isSlideDeath = false;
    }

    public void ControllerOFF()
    {
        
       
    }

    public void  ResetSloMo()
    {
        SlomoTrigger.clerp = false;
        SlomoTrigger.clerpFinish = false;
    }

    public void ControllerOFFSlide()
    {
            isSlideDeath = true;
    }

    public void JumpCheck()
    {
        isJumping = true;
        
    }

    public void SideCheckOn()
    {
        isSide = true;
    }
    public void SideCheckOff()
    {
        isSide = false;
    }

    public void resetRunRajini()
    {
        isJumping = false;
        restTrigger();
    }

    /// <summary>
    /// Clears every listed jump and lane trigger so that a trigger queued earlier cannot fire a
    /// transition after the run resumes. Each line looks up the Animator again.
    /// </summary>
    public void restTrigger()
    {
        rajini.GetComponent<Animator>().ResetTrigger("JumpLeft");
        rajini.GetComponent<Animator>().ResetTrigger("JumpSlide");
        rajini.GetComponent<Animator>().ResetTrigger("SlideJump");
        rajini.GetComponent<Animator>().ResetTrigger("Jump1");
        rajini.GetComponent<Animator>().ResetTrigger("Jump2");
        rajini.GetComponent<Animator>().ResetTrigger("Jump3");
        rajini.GetComponent<Animator>().ResetTrigger("Jump4");
        rajini.GetComponent<Animator>().ResetTrigger("Jump5");
        rajini.GetComponent<Animator>().ResetTrigger("RajiniLeft");
        rajini.GetComponent<Animator>().ResetTrigger("RajiniRight");

    }

    public void MultiSliding()
    {
        isSliding = true;
    }

}
