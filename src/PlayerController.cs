/*
 * Drives the player in a three-lane runner. moveLeft and moveRight step playerPos between -1, 0
 * and 1 and set a target x of -2.5, 0 or 2.5. Update eases toward that target each frame and adds
 * to Distance, and both stop once HitWall is set. SwapPlace and PlayerJump share the CanJump
 * cooldown, and MoveFast doubles speed for one second.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {

	Animator anim;
	public Animator PlayerAnimator;
	public GameObject speedlines;
	public float Distance;
	public int CoinsCollected;
	GameObject gameObj;
	public GameObject movementParticles;
	public bool HitWall;
	int playerPos;
	/// <summary>
	/// Swap state, kept apart from the lane: 0 rotates once on the next swap, 1 rotates twice.
	/// </summary>
	int swapPos;
	private Vector3 MovePos;
	public int JumpHeight = 250;
	public float JumpAirTime = 0.75f;
	public float PlayerSpeed = 20.0f;
	public float smoothFactor = 20.0f;
	private bool CanJump = true;

	// Use this for initialization
	void Start () {
		gameObj = GameObject.Find ("Game");
		anim = PlayerAnimator;
	}

	void Update() {
		if (HitWall == false) {
			// Lerp by deltaTime times smoothFactor closes a fraction of the remaining gap each
			// frame: at 60 fps with a factor of 20, that is a third of the remaining distance.
			transform.position = Vector3.Lerp (transform.position, MovePos, Time.deltaTime * smoothFactor);
			updateDistance ();
		}
		
	}

	void updateDistance() {
		float deltaTime = Time.smoothDeltaTime;
		Distance += deltaTime * PlayerSpeed;
	}

	public void MoveFast() {
		// The isPlaying check stops boosts from stacking: a second canister during the one-second
		// boost does nothing. Speed therefore doubles at most once and WaitAndStop halves it back,
		// for example 20 to 40 and back to 20.
		if (speedlines.GetComponent<ParticleSystem> ().isPlaying == false) {
			speedlines.GetComponent<ParticleSystem>().Play ();
			PlayerSpeed *= 2;
			StartCoroutine (WaitAndStop (1));
		}
	}

	public void PlayerJump(){
		if(CanJump){
			
			CanJump = false;
			StartCoroutine(JumpWait(JumpAirTime));
		}
	}
	
	IEnumerator JumpWait(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		CanJump = true;
	}

	IEnumerator WaitAndStop(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		speedlines.GetComponent<ParticleSystem>().Stop ();
		PlayerSpeed /= 2;
	}

	public void SwapPlace(){

		if(CanJump){

			if(swapPos == 0)
			{

				anim.Play("rotateOnce");
				swapPos = 1;
				if(gameObj.GetComponent <GameController>().SoundsOn){
					gameObject.GetComponent<AudioSource>().Play ();
				}
				
			}
			else if(swapPos == 1)
			{
				anim.Play("rotateTwice");
				swapPos = 0;
				if(gameObj.GetComponent <GameController>().SoundsOn){
					gameObject.GetComponent<AudioSource>().Play ();
				}
			}

			// A swap also starts the JumpAirTime cooldown, so no further swap or jump is accepted
			// until JumpWait resets CanJump.
			CanJump = false;
			StartCoroutine(JumpWait(JumpAirTime));

		}

	}

	public void moveLeft(){
		if (playerPos == 1)
		{
			anim.Play("player_left");
			MovePos = new Vector3(0.0f, 0.0f, 0.0f);
			playerPos = 0;
			
		}
		else if(playerPos == 0)
		{
			anim.Play("player_left");
			MovePos = new Vector3(-2.5f, 0.0f, 0.0f);
			playerPos = -1;
			
		}
		else if(playerPos == -1)
		{
			
		};
		
	}

	public void moveRight(){
		if (playerPos == 1)
		{

		}
		else if(playerPos == 0)
		{
			anim.Play("player_right");
			MovePos = new Vector3(2.5f, 0.0f, 0.0f);
			playerPos = 1;
			
		}
		else if(playerPos == -1)
		{
			anim.Play("player_right");
			MovePos = new Vector3(0.0f, 0.0f, 0.0f);
			playerPos = 0;
		}
		
	}
}
