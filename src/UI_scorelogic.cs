using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's coin count, rewritten every frame; needs an object named "Player".
/// </summary>
public class UI_scorelogic : MonoBehaviour {

	public Text score;
	private int scoreInt;
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		scoreInt = player.GetComponent<PlayerController> ().CoinsCollected;
		score.text = string.Empty +scoreInt;
	}
}
