/*
 * A projectile that lives for one second and stays at height 1 while advancing along z by half the
 * player's rounded speed step each physics tick. On touching a Destroyable object it spawns a hit
 * effect and destroys both objects.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour {

	float speed;
	GameObject player;
	public GameObject hitFX;
	void Start () {
		player = GameObject.Find("Player");
		StartCoroutine(die(1));
	}

	IEnumerator die(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Destroy (gameObject);
	}
	
	void FixedUpdate () {
		speed = player.GetComponent<PlayerController> ().PlayerSpeed;
		float step = Mathf.Round(Time.deltaTime * speed * 10.0f) / 10.0f;
		transform.position = new Vector3 (transform.position.x, 1, transform.position.z + step/2);
	}

	void OnTriggerEnter(Collider other) {
		
		if (other.GetComponent<Collider>().tag == "Destroyable") {
			Vector3 pos = gameObject.transform.position;
			Instantiate(hitFX, pos, Quaternion.identity);
			Destroy(other.gameObject);
			Destroy (gameObject);
		}
	}
}
