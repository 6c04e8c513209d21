/*
 * Turns the sky around the vertical axis in step with the road bend. Each frame the player's speed
 * gives a step rounded to one decimal, which is multiplied by minus twice f_hbend times
 * RotationSpeed. The y position stays pinned at 0.
 */
using UnityEngine;

public class SkyRotator : MonoBehaviour {

	float speed ;
	GameObject player;
	GameObject game;
	public float RotationSpeed;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
		game = GameObject.Find ("Game");
	}
	
	// Update is called once per frame
	void Update () {
		speed = player.GetComponent<PlayerController> ().PlayerSpeed;
		float step = Mathf.Round(Time.deltaTime * speed * 10.0f) / 10.0f;
		float bend = game.GetComponent<BendControl> ().f_hbend*RotationSpeed;
		transform.position = new Vector3 (transform.position.x, 0, transform.position.z);
		step *= -bend;
		transform.Rotate (Vector3.up * step*2);
	}
}
