/*
 * Handles a player catching coloured obstacles. Red decides which tag counts as a catch and which
 * as a mistake. A catch destroys the obstacle, flashes CollectFX, adds a coin and plays the first
 * rig sound. A mistake moves and tints WrongFX, reports GameController.WrongPiece and plays the
 * second sound.
 */
using UnityEngine;
using System.Collections;

public class CollisionCheck : MonoBehaviour {

	public GameObject Collider;
	public GameObject CollectFX;
	public GameObject WrongFX;
	private GameObject player;
	private GameObject game;
	private AudioSource collect;
	private AudioSource error;
	private GameObject playerRig;
	public bool Red;
	// Use this for initialization
	void Start () {

		player = GameObject.Find ("Player");
		playerRig = GameObject.Find ("PlayerRig");
		game = GameObject.Find ("Game");

		// PlayerRig needs at least two AudioSource components, because the first in component
		// order is the collect sound and the second is the error sound.
		AudioSource[] sounds=playerRig.GetComponents<AudioSource>();
		collect = sounds [0];
		error = sounds [1];


	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator WaitAndDestroy (float waitTime, GameObject obj)
	{
		yield return new WaitForSeconds (waitTime);
		Destroy (obj.gameObject);
	}

	IEnumerator WaitAndHide (float waitTime, GameObject obj)
	{
		yield return new WaitForSeconds (waitTime);
		obj.SetActive (false);
	}


	void OnCollisionEnter(Collision collision) 
	{


	}



	void OnTriggerEnter(Collider other){

		if (Red == false) {
			if (other.GetComponent<Collider> ().tag == "ObstacleBlue") {
				// A zero-second wait still defers the destroy until the coroutine next resumes,
				// rather than destroying the obstacle at once.
				StartCoroutine (WaitAndDestroy (0f, other.gameObject));

				//Make Effects
				CollectFX.SetActive (true);
				StartCoroutine (WaitAndHide (0.25f, CollectFX));
				// Each matching obstacle that enters the trigger adds exactly one coin.
				player.GetComponent<PlayerController>().CoinsCollected +=1;
				// PLAY collect Sound
				if ((!collect.isPlaying)&(game.GetComponent<GameController> ().SoundsOn)) {
					collect.Play ();
				}
			}

			if (other.GetComponent<Collider> ().tag == "ObstacleRed") {
				// Only x is moved to the obstacle, so the effect keeps its own height and depth.
				WrongFX.transform.position = new Vector3 (other.transform.position.x, WrongFX.transform.position.y, WrongFX.transform.position.z);
				WrongFX.GetComponent<ParticleSystem> ().startColor = new Color (1f, 0.1f, 0.1f, 1f);
				WrongFX.SetActive (true);
				StartCoroutine (WaitAndHide (1f, WrongFX));
				// WrongPiece leads to GameOver, which stops the player and shows the end screen.
				game.GetComponent<GameController> ().WrongPiece ();
				StartCoroutine (WaitAndDestroy (0f, other.gameObject));
				if ((!error.isPlaying)&(game.GetComponent<GameController> ().SoundsOn)) {
					error.Play ();
				}

			}
		} else {

			if (other.GetComponent<Collider> ().tag == "ObstacleBlue") {
				// In red mode the mistake effect is tinted cyan instead of red.
				WrongFX.GetComponent<ParticleSystem> ().startColor = new Color (0f, 1f, 1f, 1f);
				WrongFX.transform.position = new Vector3 (other.transform.position.x, WrongFX.transform.position.y, WrongFX.transform.position.z);

				WrongFX.SetActive (true);
				StartCoroutine (WaitAndHide (1f, WrongFX));
				game.GetComponent<GameController> ().WrongPiece ();
				StartCoroutine (WaitAndDestroy (0f, other.gameObject));
				if ((!error.isPlaying)&(game.GetComponent<GameController> ().SoundsOn)) {
					error.Play ();
				}
			}

			if (other.GetComponent<Collider> ().tag == "ObstacleRed") {
				StartCoroutine (WaitAndDestroy (0f, other.gameObject));

				//Make Effects
				CollectFX.SetActive (true);
				StartCoroutine (WaitAndHide (0.25f, CollectFX));
				player.GetComponent<PlayerController>().CoinsCollected +=1;
				// PLAY collect Sound
				if ((!collect.isPlaying)&(game.GetComponent<GameController> ().SoundsOn)) {
					collect.Play ();
				}
			}

		}
		}
	
}
