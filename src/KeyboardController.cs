/*
 * Maps keys to game actions. Escape quits at any time, while outside the main menu space asks the
 * player to swap, and q and w set or clear the game-over flag on GameController.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour {

	GameObject game;
	public GameObject playerController;
	bool mainmenu;
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find ("Game");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit(); 
		}
		mainmenu = game.GetComponent<GameController>().MainMenu;
		if(!mainmenu){

			if (Input.GetKeyDown ("space")) {
				if (playerController != null)
					playerController.SendMessage ("SwapPlace");
			}
			if (Input.GetKeyDown ("q")) {
				game.GetComponent <GameController>().GameOverB = true;
			}
			if (Input.GetKeyDown ("w")) {
				game.GetComponent <GameController>().GameOverB = false;
			}
		}
	}
}
