/*
 * Reacts to Animator states tagged with a RajiniStates value. On entry it plays or stops the run
 * sound and sets the shared Animationevent.isSliding flag. On exit it clears that flag for slide
 * states and resets the physics time step.
 */
using UnityEngine;




public class RajiniStateBehaviorM : StateMachineBehaviour
{

    public RajiniStates behaviorState;
    public float horizontalForce;
    public float verticalForce;
    public AudioClip soundEffect;
    public static float RLValue = 0;
    protected Animationevent aevent;
    GameObject runSound;
   

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
        // The sound is touched only while Player.isSoundStop is set. The run state plays it at
        // volume 0.12 when MainMenu.isSound allows, and every other state stops it.
        if (Player.isSoundStop)
        {
            if (behaviorState == RajiniStates.RUN)
            {
                if(MainMenu.isSound)
                {
                    GameObject.Find("RunSound").GetComponent<AudioSource>().Play();
                    GameObject.Find("RunSound").GetComponent<AudioSource>().volume = 0.12f;
                }
                
            }
            else
            {
                GameObject.Find("RunSound").GetComponent<AudioSource>().Stop();
            }
            

        }
        if (behaviorState == RajiniStates.SLIDE1 || behaviorState == RajiniStates.SLIDE2 || behaviorState == RajiniStates.SLIDE3)
        {
            Animationevent.isSliding = true;
        }
        else
        {
            Animationevent.isSliding = false;
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (behaviorState == RajiniStates.SLIDE1 || behaviorState == RajiniStates.SLIDE2 || behaviorState == RajiniStates.SLIDE3)
        {
            Animationevent.isSliding = false;
        }
        // Runs on each exit of a state carrying this behaviour, restoring a 0.02 s physics step
        // (50 steps per second) whatever had changed it.
        Time.fixedDeltaTime = 0.02f;
    }

   
}
