/*
 * Moves the networked runner forward, across three lanes and up in jumps through its
 * CharacterController each frame, once GameplayUIManagerM reports both isStart and isStartControl.
 * Input moves a lane index between -1 and 1. A grounded frame without lane input resets velocity
 * to forward speed and may add a jump. Gravity and a clamped sideways step are applied every
 * frame, and dropping below y = -1 sets isFalling and turns input off.
 */
using UnityEngine;
using UnityEngine.Networking;

public partial class PlayerControllerScriptM : NetworkBehaviour
{
    /// Variables for Controlling Player
    CharacterController myCharacterController;

    float playerSpeed ;
    float playerJumpHeight = 1.5f;
    float changeLaneSpeed = 6f;
    float fallSpeed = 40f;
    float laneWidth = 2f;

    public int laneIndex;
    bool userInput = true;
    bool isFalling;

    TrackDir td;
    GameplayUIManagerM gm;

    void Start(){
        myCharacterController = GetComponent<CharacterController>();
        gm = GetComponent<GameplayUIManagerM>();
    }

    void Update()
    {
        if (gm.isStart && gm.isStartControl)
        {
            Move();
        }
       
    }

    void Move()
    {
        //Input Checks
        if (userInput)
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow) || SwipeManager.IsSwipingLeft() || SwipeManager.IsSwipingDownLeft() || SwipeManager.IsSwipingUpLeft())
            {
                // Only lanes 0 and 1 can step left, so laneIndex never drops below -1; the right
                // branch mirrors this at 1.
                if (laneIndex == 0 || laneIndex == 1)
                {
                    laneIndex += -1;
                }
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) || SwipeManager.IsSwipingRight() || SwipeManager.IsSwipingDownRight() || SwipeManager.IsSwipingUpRight())
            {
                if (laneIndex == 0 || laneIndex == -1)
                {
                    laneIndex += 1;
                }
            }
            else if (myCharacterController.isGrounded)
            {
                velocity = (Vector3.forward * playerSpeed);
                if (SwipeManager.IsSwipingUp() || Input.GetKeyDown(KeyCode.UpArrow))
                {
                    // The formula v = sqrt(2gh) reaches playerJumpHeight under fallSpeed gravity:
                    // sqrt(2 × 40 × 1.5) ≈ 10.95 units per second upward.
                    velocity.y = Mathf.Sqrt(2 * fallSpeed * playerJumpHeight);
                }
            }
        }
        //Boundary and Falling Check
        if (transform.position.y < -1f && !isFalling)
        {
            isFalling = true;
            userInput = false;
        }
        //Velocity
        velocity.y -= fallSpeed * Time.deltaTime;

        Vector3 moveVector = velocity * Time.deltaTime;
        float newXpos = laneIndex * laneWidth;
        float dir = Mathf.Sign(newXpos - transform.position.x);
        float moveAmt = changeLaneSpeed * dir * Time.deltaTime;

        // Clamps an overshoot. For example, at x = 1.9 heading to 2 with moveAmt 0.12, x + moveAmt
        // = 2.02 flips the sign, so extra = -0.02 and the step becomes 0.1, landing exactly on 2.
        // Once the runner is on target, Mathf.Sign(0) returns 1, which makes this cancel the step
        // to 0.
        if (Mathf.Sign(newXpos - (transform.position.x + moveAmt)) != dir)
        {
            float extra = newXpos - (transform.position.x + moveAmt);
            moveAmt += extra;
        }

        moveVector.x = moveAmt;
        myCharacterController.Move(moveVector);
    }

    #region virtual
    void UNetVersion()
    {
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
