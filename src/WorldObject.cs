/*
 * Moves a track piece toward −z each physics step by the player's rounded speed. Once the piece is
 * two piece lengths behind the origin, it sends CreateNew to Game and destroys itself. Beyond
 * pieceSize, it tells both road objects to Generate once. Game over sends them reset and re-arms
 * the flag.
 */
using UnityEngine;

public class WorldObject : MonoBehaviour {
private float speed;
private GameObject player;
private GameObject game;
public GameObject RoadObj01;
public GameObject RoadObj02;
bool gen = true;


	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		game = GameObject.Find ("Game");
	}
	
	void FixedUpdate () {
		speed = player.GetComponent<PlayerController> ().PlayerSpeed;
		float speedcal = Mathf.Round (Time.deltaTime * speed * 10) / 10;
		int pSize = game.GetComponent<WorldGenerator> ().pieceSize;
		transform.position = new Vector3(transform.position.x,transform.position.y ,transform.position.z  -  speedcal);
		// With pieceSize 16, this fires once the rounded z reaches −32.
		if (Mathf.Round (transform.position.z) <= -(pSize*2)) {
			game.SendMessage ("CreateNew");
			GameObject.Destroy (gameObject);
		}
		bool GameOverB = game.GetComponent<GameController> ().GameOverB;
		if(GameOverB && !gen) {
			gen = true;
			RoadObj01.SendMessage("reset");
			RoadObj02.SendMessage("reset");
		}
		if (Mathf.Round (transform.position.z) > pSize && gen && !GameOverB) {
			RoadObj01.SendMessage("Generate");
			RoadObj02.SendMessage("Generate");
			gen = false;
		}
	
	}
}
