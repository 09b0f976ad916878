/*
 * Moves the character forward on a CharacterController across three lanes (laneIndex −1, 0 and 1)
 * from arrow keys or swipes. Each frame it adds gravity, applies an optional jump and slides
 * sideways toward the centre of the target lane. All of this happens only while the game has
 * started, is not over, and vehicle mode is off.
 */
using UnityEngine;

public partial class PlayerControllerScript : MonoBehaviour
{
	public float playerSpeed;
	public float playerJumpHeight = 1.4f;
	public float fallSpeed = 60f;
	public float laneWidth = 2f;
	public float changeLaneSpeed;
	public static int laneIndex;
	public static bool onLeftLane = true;
	public static bool onRightLane = true;

	private CharacterController myCharacterController;
	private bool userInput = true;
	private bool falseStart;
	private bool isFalling;

	private TrackDir td;

	void Awake ()
	{
		// Static lane state outlives the scene, so Awake puts the player back in the centre lane.
		laneIndex = 0;
		onLeftLane = true;
		onRightLane = true;
	}

	// Use this for initialization
	void Start ()
	{

		myCharacterController = GetComponent<CharacterController> ();
		onLeftLane = true;
		onRightLane = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (!ObstacleDetection.isGameOver && GameplayUIManager.isStart) {
			Move ();
		}
	}

	void Move ()
	{
		if (!CollectableItems.isVehicleMode) {
			if (userInput && GameplayUIManager.isStart) {
				//This will control Player Lane and Briefly Condition Apply Accordingly.
				if (laneIndex == 0 || laneIndex == 1) {
					onLeftLane = true;
				}
				if (laneIndex == 0 || laneIndex == -1) {
					onRightLane = true;
				}

				// A left, right or jump input is read only one per frame, because each is checked
				// in an else-if chain.
				if (Input.GetKeyDown (KeyCode.LeftArrow) || SwipeManager.IsSwipingLeft () || SwipeManager.IsSwipingDownLeft () || SwipeManager.IsSwipingUpLeft ()) {
					if (!CoinDetection.isTrainSwitch) {
						if (laneIndex == 0 || laneIndex == 1) {
							laneIndex--;
						}
					}
			
				} else if (Input.GetKeyDown (KeyCode.RightArrow) || SwipeManager.IsSwipingRight () || SwipeManager.IsSwipingDownRight () || SwipeManager.IsSwipingUpRight ()) {
					if (!CoinDetection.isTrainSwitch) {
						if (laneIndex == 0 || laneIndex == -1) {
							// Moving right stays blocked until fs1 has been called and its 0.1 s
							// delay has passed.
							if (falseStart) {
								laneIndex++;
							}
						}
					}
				} else {
					if (myCharacterController.isGrounded) {
						velocity = Vector3.forward * playerSpeed;
						if (SwipeManager.IsSwipingUp () || Input.GetKeyDown (KeyCode.UpArrow)) {
							// v = √(2·g·h) reaches height h under gravity g; with the defaults,
							// √(2·60·1.4) ≈ 12.96.
							velocity.y = Mathf.Sqrt (2f * fallSpeed * playerJumpHeight);
						}
					}
				}
			}
		
			// Dropping below y = −1 turns off input once, while gravity keeps pulling the player
			// down.
			if (transform.position.y < -1 && !isFalling) {
				isFalling = true;
				userInput = false;
			}
			velocity.y -= fallSpeed * Time.deltaTime;
		
			Vector3 moveVector = velocity * Time.deltaTime;
		
			// For example, with laneWidth 2 and laneIndex −1, the target x is −4.
			float laneTarget = laneIndex * laneWidth;
			float sign = Mathf.Sign (laneTarget - transform.position.x);
			float x = changeLaneSpeed * sign * Time.deltaTime;
		
			// This will Protect Player Side Movement to Left and Right.
			float change = Mathf.Sign (laneTarget - (transform.position.x + x));
			// This stops an overshoot. At x 1.9 with target 2 and a step of 0.2, the sign flips, d
			// is −0.1 and the step becomes 0.1, landing exactly on 2. When already on target,
			// Mathf.Sign(0) gives 1, and the correction brings the step back to 0.
			if (change != sign) {
				float d = laneTarget - (transform.position.x + x);
				x += d;
			}
		
			moveVector.x = x;
			// No movement is applied at all while running on a train.
			if (!Gameplay.isRunningOnTrain) {
				myCharacterController.Move (moveVector);
			}
		}
	}

	public void fs1 ()
	{
		Invoke ("fs", .1f);
	}

	void fs ()
	{
		falseStart = true;
	}
}
