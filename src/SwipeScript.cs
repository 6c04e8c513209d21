/*
 * Turns quick horizontal touch swipes into moveLeft or moveRight messages on playerController
 * while the main menu is closed. Began records the start time and position, Ended measures the
 * gesture, and Canceled discards it.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {

	GameObject game;
	//Vars
	Vector2 fingerStartPos = Vector2.zero;
	
	float fingerStartTime = 0.0f;
	
	//thresholds for a swipe to count
	float minSwipeDist   = 50.0f;
	float maxSwipeTime   = 0.25f;
	
	//Variable pointing to the main avatar
	public GameObject playerController;
	bool mainmenu;
	bool isSwipe = false;
	void Start () {
		game = GameObject.Find ("Game");
	}
	
	
	void Update () {
		
		mainmenu = game.GetComponent<GameController>().MainMenu;
		
		if(Input.touchCount > 0 &!mainmenu){			
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
					
				case TouchPhase.Began:
					isSwipe = true;
					
					fingerStartTime = Time.time;
					fingerStartPos = touch.position;
					break;
					
					
				case TouchPhase.Canceled:
					isSwipe = false;
					break;
					
				case TouchPhase.Ended:
					
					
					float gestureTime = Time.time - fingerStartTime;
					float gestureDist = (touch.position - fingerStartPos).magnitude;
					
					// A swipe must last under 0.25 s and travel more than 50 pixels: a 120-pixel
					// flick in 0.1 s counts, while a slow drag or a short tap is ignored.
					if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {												
						Vector2 direction = touch.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;
						
						// The larger axis wins: a move of (80, -60) is horizontal, so swipeType is
						// (1, 0) and moveRight is sent. Vertical swipes are classified but send
						// nothing.
						if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
							// the swipe is horizontal:
							swipeType = Vector2.right * Mathf.Sign(direction.x);
						}
						else {
							// the swipe is vertical:
							swipeType = Vector2.up * Mathf.Sign(direction.y);
						}					
						
						if(swipeType.x != 0.0f) {
							if(swipeType.x > 0.0f) {
								// MOVE RIGHT
								if(playerController != null) playerController.SendMessage("moveRight");
							}
							else {
								// MOVE LEFT
								if(playerController != null) playerController.SendMessage("moveLeft");
							}
						}
					}			
					break;
				}
			}
		}

		
	}
}
