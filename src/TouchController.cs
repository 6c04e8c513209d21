/*
 * Each new touch made outside the main menu sends SwapPlace to playerController, unless it begins
 * over a UI element. Tapping the screen triggers a swap, while taps on UI elements are left to the
 * UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class TouchController : MonoBehaviour {
	
	GameObject game;	
	public GameObject playerController;

	void Start () {
		game = GameObject.Find ("Game");
	}
	
	void Update () {
		bool mainmenu = game.GetComponent<GameController>().MainMenu;
		if (mainmenu == false) {
			// Count the input touches.
			int nFingers = Input.touchCount;
			
			if(nFingers > 0)
			{		
				for(int i = 0; i < nFingers; i++)
				{
					// Select.
					Touch touch = Input.GetTouch(i);
					int fingerId = touch.fingerId;
					
					if(touch.phase == TouchPhase.Began){
						if(!EventSystem.current.IsPointerOverGameObject(fingerId)) {
							if(playerController != null) playerController.SendMessage("SwapPlace");
						}
					}
				}	
			}
		}
	}
}
