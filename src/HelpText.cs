using UnityEngine;

public class HelpText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Plays the clip both on first load and on each re-enable, so the hint restarts whenever the
	/// object is shown again.
	/// </summary>
	void Awake() {
		gameObject.GetComponent<Animator>().Play ("helpText");
	}

	void OnEnable() {
		gameObject.GetComponent<Animator>().Play ("helpText");
	}
}
