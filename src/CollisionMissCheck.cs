/*
 * Destroys anything that enters its trigger, plays its own AudioSource, and reports the miss to
 * GameController.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;

public class CollisionMissCheck : MonoBehaviour
{
    private GameObject player;
    private GameObject Game;
	// Use this for initialization
	void Start ()
	{
        player = GameObject.Find("Player");
        Game = GameObject.Find("Game");


	}

	// Update is called once per frame
	void Update ()
	{
	}

	IEnumerator WaitAndDestroy (float waitTime, GameObject obj)
	{
		yield return new WaitForSeconds (waitTime);
		Destroy (obj.gameObject);
        // MissedPiece runs after the destroy, once for each object that entered, so it starts
        // GameOver each time.
        Game.GetComponent<GameController>().MissedPiece();
    }

	IEnumerator WaitAndHide (float waitTime, GameObject obj)
	{
		yield return new WaitForSeconds (waitTime);
		obj.SetActive (false);
	}


	void OnCollisionEnter(Collision collision) {
			}



	void OnTriggerEnter(Collider other){

		//Obstacle miss kill the player
			StartCoroutine (WaitAndDestroy (0f, other.gameObject));
			GetComponent<AudioSource> ().Play ();
		}

}
