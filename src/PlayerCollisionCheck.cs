/*
 * Turns the player's contacts into actions on the Player object: a wall collision triggers
 * EnableRagdoll, coins add to CoinsCollected, Destroyable objects burst into hitFX, and gas
 * canisters call MoveFast.
 */
using UnityEngine;
using System.Collections;

public class PlayerCollisionCheck : MonoBehaviour {

	public GameObject hitFX;
	GameObject player;

	void Start () {
		player = GameObject.Find("Player");
	}
	
	void Update () {

	}

	IEnumerator WaitAndDestroy(float waitTime, GameObject obj) {
		yield return new WaitForSeconds(waitTime);
		Destroy (obj.gameObject);
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.collider.tag == "wall")
		{
			player.SendMessage("EnableRagdoll");
		}
	}

	void OnTriggerEnter(Collider other) {
		
		if (other.GetComponent<Collider>().tag == "Coin") {
			// Disabling the collider first keeps a repeated trigger from counting the same coin
			// twice before the deferred Destroy runs.
			other.GetComponent<Collider>().enabled = false;
			player.GetComponent<PlayerController>().CoinsCollected++;
			Destroy(other.gameObject);
		}
		
		if (other.GetComponent<Collider>().tag == "Destroyable") {
			Vector3 pos = other.transform.position;
			Instantiate(hitFX, pos, Quaternion.identity);
			Destroy(other.gameObject);
		}
		if (other.GetComponent<Collider>().tag == "GasCanister") {
			
			player.SendMessage("MoveFast");
			Destroy(other.gameObject);
		}
	}
}
