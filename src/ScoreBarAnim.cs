/*
 * Repeatedly randomizes the bar's y scale between minHeight and maxHeight while x and z are set to
 * 1. Each newValue call schedules another one 0.3 seconds later, and with speed 1 the Lerp jumps
 * straight to the new height.
 */
using UnityEngine;
using System.Collections;

public class ScoreBarAnim : MonoBehaviour {

	public float minHeight;
	public float maxHeight;
	float randomHeight;
	Vector3 oldScale;
	public  float speed = 1.0f;
	void Start () {
		newValue();
		oldScale = transform.localScale;
		StartCoroutine(Wait(0.3f));
	}

	IEnumerator Wait(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		newValue();
	}

	void newValue(){
		randomHeight = Random.Range(minHeight, maxHeight);
		oldScale = transform.localScale;
		StartCoroutine(Wait(0.3f));
		transform.localScale = Vector3.Lerp(oldScale, new Vector3(1, randomHeight, 1), speed);
	}
	
	void FixedUpdate () {

	}
}
