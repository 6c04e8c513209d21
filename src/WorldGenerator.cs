/*
 * Builds an endless track from randomly chosen prefabs laid out along z. Start places worldPieces
 * pieces pieceSize apart, beginning at z = 0. CreateNew is sent when a piece drops out behind, and
 * it spawns one more piece beyond the newest one. Shuffling the whole list and taking element 0
 * picks a random prefab. lastGenPiece always points at the newest piece, so spacing continues from
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldGenerator : MonoBehaviour {
public GameObject[] ObjectList;
public int pieceSize = 16;
public int worldPieces;
private GameObject lastGenPiece;
private GameObject player;
public GameObject GameOverScreen;

public GameObject LastPiece;

public bool GenerateRoadObj;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		player = GameObject.Find("Player");
		for (int i = 0; i < worldPieces; i++) {
			Utils.Shuffle<GameObject> (ref ObjectList);
			if (ObjectList.Length > 0) {
				GameObject prefab = ObjectList [0];
				lastGenPiece = (GameObject)Instantiate (prefab, new Vector3 (0, 0, i * pieceSize), Quaternion.identity);
			}
		}
	}
	IEnumerator WaitAndShow(float waitTime, GameObject obj) {
		yield return new WaitForSeconds(waitTime);
		obj.SetActive(true);
	}
	
	/// <summary>
	/// Called by name through SendMessage from WorldObject.
	/// </summary>
	public void CreateNew() {
		if (gameObject.GetComponent<GameController> ().MainMenu == true) {
			
			GenerateRoadObj = false;
		} else {
			GenerateRoadObj = true;
		}
		float currSpeed = player.GetComponent<PlayerController> ().PlayerSpeed;
		// Uses the same rounding as a piece's per-step move: 0.02 s at speed 20 gives 0.4. The new
		// piece therefore sits pieceSize minus one step past the newest piece.
		float speedcal = Mathf.Round (Time.deltaTime * currSpeed * 10) / 10;
		Vector3 newPos = lastGenPiece.transform.position;
			newPos.z += pieceSize - speedcal; 


		Utils.Shuffle<GameObject> (ref ObjectList);
		if (ObjectList.Length > 0) {
			GameObject prefab = ObjectList [0];
			lastGenPiece = (GameObject)Instantiate (prefab, newPos, Quaternion.identity);
		}

	}
	// Update is called once per frame
	void Update () {
		
	}
}
