/*
 * Generate spawns one random road piece as a child, then does nothing more until reset re-arms
 * startgenerating. LastPiece on WorldGenerator is read and written by every spawner, which steers
 * each pick away from the previous piece. Update clears all children once GameController reports
 * game over.
 */
using UnityEngine;

public class RoadObjects : MonoBehaviour {
	public GameObject[] ObjectList;
	public bool startgenerating = true;
	bool generate;
	GameObject player;
	GameObject Game;
	private bool awake;

	void Start () {
		awake = true;
		Game = GameObject.Find("Game");
		generate = Game.GetComponent <WorldGenerator>().GenerateRoadObj;
	}

	void reset(){
		startgenerating = true;
	}

	void Generate(){
		GameObject LastPiece = Game.GetComponent <WorldGenerator>().LastPiece;
		if (startgenerating == true) {
			startgenerating = false;
			Utils.Shuffle<GameObject>(ref ObjectList);
			if(ObjectList.Length > 0){
				GameObject prefab = ObjectList[0];
				// Up to three reshuffles try to avoid repeating the previous piece; a repeat is
				// still possible.
				if((prefab == LastPiece)){
					Utils.Shuffle<GameObject>(ref ObjectList);
					prefab = ObjectList[0];
					if((prefab == LastPiece)){
						Utils.Shuffle<GameObject>(ref ObjectList);
						prefab = ObjectList[0];
						if((prefab == LastPiece)){
							Utils.Shuffle<GameObject>(ref ObjectList);
							prefab = ObjectList[0];
						}
					}
				}
				GameObject GO = Instantiate(prefab) as GameObject;
				GO.transform.localRotation = Quaternion.identity;
				GO.transform.SetParent(transform, false);	
				// Recording the chosen prefab lets the next Generate call, on this spawner or
				// another, avoid repeating it.
				Game.GetComponent <WorldGenerator>().LastPiece = prefab;
			}
		}
	}
	
	void Update () {
		bool Died = Game.GetComponent <GameController>().GameOverB;
		if(Died){
			// Children are destroyed on every frame while GameOverB stays true, so pieces spawned
			// during game over are removed as well.
			foreach(Transform child in this.transform) {
				Destroy(child.gameObject); 
			}
		}
	}
}
