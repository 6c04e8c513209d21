using UnityEngine;
using System.Collections;

public class LoadLevel : MonoBehaviour {
	
	public string leveltoload;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void levelLoader(){
		
		StartCoroutine(customload());
		
	}

	IEnumerator customload()
	{
		
		// Loads by scene name; an unknown name makes the load fail, not this call.
		AsyncOperation async = Application.LoadLevelAsync (leveltoload);
		yield return async;
		// Runs only after the load has finished.
		Debug.Log ("Loading complete: "+leveltoload);
	}
}
